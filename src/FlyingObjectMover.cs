/*
 * Drives a 2D rigidbody at velocity (x, y) and changes that motion when it touches a wall, a fruit
 * or an arrow. Update sets the velocity again every frame. It uses (x, y) while no object tagged
 * "wall" exists and no fruit has been taken, or while facing forward without a wall hit. It
 * mirrors x whenever the object is turned to y = 180. Hitting "wall4" stops it and sets
 * WallTrigger. Picking up "f4" turns it around for good.
 */
using UnityEngine;

public class FlyingObjectMover : MonoBehaviour
{

    private Animator animate;
    private bool IsFruit;
    private bool WallTrigger;
    public float x, y;
    GameObject red;
    void Start()
    {
        
        rigidbody2D.velocity = new Vector2(x, y);
    }

    void Update()
    {

        // This branch ignores WallTrigger, so once the wall is gone the object moves forward again
        // even after a wall hit.
        if (GameObject.FindGameObjectWithTag("wall") == null && IsFruit == false)
        {
            
            animate = GetComponent<Animator>();
            animate.SetInteger("hit_active", 0);
            rigidbody2D.velocity = new Vector2(x, y);
        }
        else if ((int)transform.eulerAngles.y != 180 && IsFruit == false && !WallTrigger)
        {
            rigidbody2D.velocity = new Vector2(x, y);
        }
        else if ((int)transform.eulerAngles.y == 180)
        {
            // Negating x mirrors the horizontal motion, for example x = 2, y = 1 gives (-2, 1).
            rigidbody2D.velocity = new Vector2(-x, y);

        }
    }
    void OnCollisionEnter2D(Collision2D coll)
    {

        if (coll.gameObject.name == "wall4")
        {
            WallTrigger = true;
            rigidbody2D.velocity = new Vector2(0, 0);
            animate = GetComponent<Animator>();
            animate.SetInteger("hit_active", 1);
            Destroy(coll.gameObject, 5f);            
        }
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "arrow_head")
        {
            rigidbody2D.velocity = new Vector2(0, 0);
            animate = GetComponent<Animator>();
            animate.SetInteger("dad_active", 1);

            // The arrow's first child is moved under this object before the arrow is destroyed, so
            // it survives and stays attached here.
            coll.transform.GetChild(0).parent = transform;

            Destroy(coll.transform.gameObject);
            Destroy(coll);
            Destroy(gameObject, 1f);

        }

        if (coll.gameObject.name == "f4")
        {
            IsFruit = true;
            Destroy(coll.gameObject);
            transform.eulerAngles = new Vector3(0, 180, 0);
            rigidbody2D.velocity = new Vector2(-x, y);
            transform.GetChild(0).gameObject.SetActive(true);

        }

    }
}
