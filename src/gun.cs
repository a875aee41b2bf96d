/*
 * Each frame turns this object toward the GameObject named heli_01. Every two seconds, starting
 * two seconds after Start, it launches a machine_bomb prefab from posGun along the current aim at
 * speed 5.
 */
using UnityEngine;

public class gun : MonoBehaviour {
	
	public GameObject posGun;
	private float turnSpeed = 500f;		
	private float targetAngle;
	private GameObject go;
    private float interval = 2f;
    private GameObject machine_bomb;
	private float time;
	// Use this for initialization
	void Start () {
		go = GameObject.Find("heli_01");
		time = Time.time + interval;
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 target = Camera.main.ScreenToWorldPoint(go.transform.position);
		Vector2 direction = Camera.main.ScreenToWorldPoint (transform.position);
			Vector2 position = new Vector2 (target.x, target.y) - direction;
			position.Normalize ();
			targetAngle = Mathf.Atan2 (position.y, position.x) * Mathf.Rad2Deg;
			// Quaternion.Slerp clamps its fraction to 1, and 500 × deltaTime passes 1 at any frame
			// longer than 2 ms, so the turn usually completes in one frame.
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0f, 0f, targetAngle), (turnSpeed * Time.deltaTime));
        
        if (Time.time >= time)
        {
            machine_bomb = Instantiate(Resources.Load("machine_bomb")) as GameObject;
            machine_bomb.transform.position = posGun.transform.position;
			Debug.Log("Time started");
            machine_bomb.rigidbody2D.velocity = new Vector2(5 * Mathf.Cos(Mathf.Deg2Rad * targetAngle), 5 * Mathf.Sin(Mathf.Deg2Rad * targetAngle));
            time = Time.time + interval;
        }
	}
}
