using UnityEngine;

public class arrow_rotation : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        Vector2 v= gameObject.rigidbody2D.velocity;
        float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
       // Faces the travel direction plus 180; zero velocity gives angle 0.
       transform.eulerAngles = new Vector3(0, 0, angle + 180);
	}
}
