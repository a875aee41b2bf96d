/*
 * Bee that starts at velocity (x, y) and reacts to three trigger names. "f4" sets the static
 * BeeFruit, turns the bee around and shows its first child. "BeeReturn" turns it around and starts
 * the fail sequence. "arrow_head" stops the bee, plays its death state and destroys it after 1 s.
 */
using UnityEngine;
using System.Collections;

public class move_bee : MonoBehaviour
{

    private bool ismove;
    public float x, y;
    private float z;
    private bool isleft, isright;
    /// <summary>
    /// Static, so one flag is shared by every move_bee instance.
    /// </summary>
    public static bool BeeFruit = false;

    private Animator animate;

    void Start()
    {

        rigidbody2D.velocity = new Vector2(x, y);

        // Start also creates an empty object named "f2" that has a 3D Rigidbody of mass 5.
        GameObject copyFruit = new GameObject("f2");
        Rigidbody rigidCopyFruit = copyFruit.AddComponent<Rigidbody>();

        rigidCopyFruit.mass = 5;

    }

    void Update()
    {


    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "f4")
        {
            BeeFruit = true;
            transform.eulerAngles = new Vector3(0, 180, 0);
            rigidbody2D.velocity = new Vector2(-x, y);
            transform.GetChild(0).gameObject.SetActive(true);
            Destroy(coll.gameObject);

        }

        if (coll.gameObject.name == "BeeReturn")
        {
            BeeFruit = true;
            transform.eulerAngles = new Vector3(0, 180, 0);
            rigidbody2D.velocity = new Vector2(-x, y);
            // The coroutine is started by its string name, so this text must match the method name
            // LevelFail.
            StartCoroutine("LevelFail");
            LevelSuccessScript.IsDialogComplete = true;
        }


        if (coll.gameObject.name == "arrow_head")
        {
            rigidbody2D.velocity = new Vector2(0, 0);
            animate = GetComponent<Animator>();
            animate.SetInteger("dad_active", 1);

            coll.transform.GetChild(0).parent = transform;

            Destroy(coll.transform.gameObject);
            Destroy(coll);
            Destroy(gameObject, 1f);

        }

    }

    /// <summary>
    /// Waits 0.2 s of scaled time, plays the End sound, shows the fail screen and freezes the game.
    /// </summary>
    IEnumerator LevelFail()
    {
        yield return new WaitForSeconds(0.2f);
        // Each run adds a new AudioSource to the bee rather than reusing one.
        AudioSource AudioSourceEnd = gameObject.AddComponent<AudioSource>();
        AudioSourceEnd.clip = Resources.Load("sounds/End") as AudioClip;
        AudioSourceEnd.Play();
        Instantiate(Resources.Load("LevelFailObj"));
        // Time is frozen only after the wait, because the scaled-time wait would never finish if
        // time were already stopped.
        Time.timeScale = 0;
    }
}
