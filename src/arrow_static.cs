using UnityEngine;

public class arrow_static : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "arrow_head")
        {
            GameObject arrow = coll.transform.GetChild(0).gameObject;
            // The detached arrow stays here on its own until it is removed after 5 seconds.
            Destroy(arrow, 5);//消失时间
            coll.transform.GetChild(0).parent = null;
            // Only the collider is destroyed, so it cannot trigger again.
            Destroy(coll);
        }
    }
}
