using UnityEngine;

/// <summary>
/// Reads the position of pos at start; clicks and per-frame updates do nothing.
/// </summary>
public class click : MonoBehaviour {
	public float x = 1f;
	public float y = 1f;
	float value = 1f;
	public GameObject pos;
	Vector3 position ;
	// Use this for initialization
	void Start () {
		position = pos.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnMouseDown(){

}
}
