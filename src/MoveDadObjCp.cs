/*
 * Drives a character along its rigidbody velocity (x, y) and shakes it slightly every frame.
 * Touching "f4" turns it round to move at -x. Touching "wall4" stops it and raises
 * wall_collide.POWER once every LoopTime seconds while contact lasts. An "arrow_head" hit stops it
 * and destroys it after one second.
 */
using UnityEngine;

public class MoveDadObjCp : MonoBehaviour {
    private Animator animate;
    private bool IsFruit=false;
    private bool WallTrigger=false;
    public float x = 0f;
    public float y = 0f;
    public float LoopTime=1.0f;
    private float NextAnimationTime;
    private float nextHitTime=0;
    private GameObject red;
    private bool IsAddt=true;
    
	// Use this for initialization
	void Start () {
        nextHitTime = 0;
        rigidbody2D.velocity = new Vector2(x, y);
	}
    void Update()
    {
        // The 0.01 offset alternates in sign, so across any two frames the net movement is zero.
        if(IsAddt)
        {
            IsAddt = false;
            transform.position = new Vector3(transform.position.x + 0.01f, transform.position.y, transform.position.z);
        }
        else
        {
            IsAddt = true;
            transform.position = new Vector3(transform.position.x - 0.01f, transform.position.y, transform.position.z);
        }
        if(GameObject.FindGameObjectWithTag("wall")==null)
        {
            WallTrigger = false;
        }
        if (GameObject.FindGameObjectWithTag("wall") == null && IsFruit == false)
        {
            animate = GetComponent<Animator>();
            animate.SetInteger("hit_active", 0);
            rigidbody2D.velocity = new Vector2(x, y);
        }
        
        else if ((int)transform.eulerAngles.y != 180&&IsFruit==false&&WallTrigger==false)
        {
            rigidbody2D.velocity = new Vector2(x, y);
        }
        else if(WallTrigger==true)
        {
            rigidbody2D.velocity = new Vector2(0 , 0);
        }
        else if ((int)transform.eulerAngles.y == 180)
        {
            rigidbody2D.velocity = new Vector2(-x, y);
        }

    }
    void OnCollisionEnter2D(Collision2D coll) 
    {
        
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "arrow_head")
        {
            if (transform.FindChild("f3"))
            {
                transform.FindChild("f3").gameObject.name = "f4";
            }
            
            rigidbody2D.velocity = new Vector2(0, 0);
            animate = GetComponent<Animator>();
            animate.SetInteger("dad_active", 1);
            // The arrow's first child is moved onto this object before the arrow is destroyed.
            coll.transform.GetChild(0).parent = transform;
            Destroy(coll.transform.gameObject);
            Destroy(coll);
            // The one-second delay leaves time for the dad_active animation to play.
            Destroy(gameObject, 1.0f);
        }
        if (coll.gameObject.name == "f4")
        {
            IsFruit = true;
            // The 180-degree turn and IsFruit make Update skip both forward branches and keep the
            // -x velocity.
            transform.eulerAngles = new Vector3(0f, 180f, 0f);
            rigidbody2D.velocity = new Vector2(-x, y);
            transform.GetChild(0).gameObject.SetActive(true);
        }
        // nextHitTime starts at 0, so the first contact always passes this time check.
        if (coll.gameObject.name == "wall4"&&Time.time>nextHitTime)
        {
            WallTrigger = true;
            // The stop and hit animation run only on the first contact, while nextHitTime is 0.
            if(nextHitTime==0)
            {
                rigidbody2D.velocity = new Vector2(0, 0);
                animate = GetComponent<Animator>();
                animate.SetInteger("hit_active", 1);
                nextHitTime = Time.time + LoopTime;             
            }
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if ( coll.gameObject.name == "wall4"&&Time.time>nextHitTime)
        {
            // With LoopTime 1.0, three seconds of contact add about 0.3 to POWER.
            nextHitTime = Time.time + LoopTime;
            wall_collide.POWER += 0.1f;
        }
    }
}
