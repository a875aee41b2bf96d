/*
 * Runs a walking enemy that moves at the inspector velocity (x, y), turns round at an "f4" or
 * "EnemyReturn" trigger, stops to hammer a "wall4" trigger, and dies when an "arrow_head" trigger
 * hits it. The trigger handlers only set the IsFruit and WallTrigger flags, the facing and a few
 * animator values. Update turns those into a velocity every frame. Update also watches the scene
 * for the fruit-tagged objects and starts the delayed LevelFail coroutine once they are gone. It
 * removes turned-round walkers when they pass x 4.33.
 */
using UnityEngine;
using System.Collections;

public class MaoveDadObj : MonoBehaviour
{
    Animator animate;
    Animator AnimateMan;
    bool IsFruit = false;
    bool WallTrigger = false;
    public float x;
    public float y;
    float NextAnimationTime;
    bool BeeReturn = false;
    bool ManReturn = false;
    public float LoopTime = 1;
    float nextHitTime;
    GameObject red;
    GameObject red1;
    public Vector3 childpos;
    GameObject[] getCount;
    public string type;
    public string ComeIn;
    public string Level;
    int ReturnTypeCount;
    AudioSource AudioSourceDie;
    AudioSource AudioSourceBg;
    AudioSource AudioSourceEnd;
    AudioSource AudioSourceNutsFall;
    AudioSource AudioSourceWall;
    GameObject VoicePerson;
    float nextSoundTime;

    static bool IsDialogFail = false;
    bool IsAddt = true;
    // Use this for initialization
    void Start()
    {
        nextHitTime = 0f;
        rigidbody2D.velocity = new Vector2(x, y);
        // Each sound gets its own AudioSource, so a death, end, nut or wall clip can play without
        // cutting off another.
        AudioSourceDie = gameObject.AddComponent<AudioSource>();
        AudioSourceDie.loop = false;
        AudioSourceEnd = gameObject.AddComponent<AudioSource>();
        AudioSourceEnd.loop = false;

        AudioSourceNutsFall = gameObject.AddComponent<AudioSource>();
        AudioSourceNutsFall.loop = false;

        AudioSourceWall = gameObject.AddComponent<AudioSource>();
        AudioSourceWall.loop = false;

        // Only the exact name "Rabit" gets WallBreakone; a spawned "Rabit(Clone)" gets
        // WallBreakTwo.
        if (gameObject.name == "Rabit")
        {
            AudioSourceWall.clip = Resources.Load("sounds/WallBreakone") as AudioClip;
        }
        else
        {
            AudioSourceWall.clip = Resources.Load("sounds/WallBreakTwo") as AudioClip;
        }
    }
    int Counter = 1;
    // Update is called once per frame
    void Update()
    {
        // type and Level come from the inspector. A type other than "single" or "double" skips the
        // fail and cleanup checks but still runs the movement below.
        if (type == "single")
        {
            // Fails the level once no fruit is left. The lookup of the spawned fail object keeps
            // later frames from starting it again; LevelFail drops those started during its wait.
            if (GameObject.FindWithTag("fruits") == null && GameObject.Find("LevelFailObj(Clone)") == null)
            {
                StartCoroutine("LevelFail");
                LevelSuccessScript.IsDialogComplete = true;
            }


            // Once every fruit is gone, an Enemy past x 4.33 is removed whichever way it faces.
            // Until then, only turned-round ones are removed (next block).
            if (GameObject.FindWithTag("fruits") == null && gameObject.tag == "Enemy")
            {
                if (transform.position.x >= 4.33f)
                {
                    Destroy(gameObject);
                }
            }

            if (gameObject.tag == "Enemy")
            {
                // The cast truncates, so 180.0 and 180.7 pass, while 179.9 becomes 179 and fails;
                // the handlers below set exactly 180.
                if ((int)transform.eulerAngles.y == 180)
                {
                    if (transform.position.x >= 4.33f)
                    {
                        Destroy(gameObject);
                    }
                }
            }
        }
        else if (type == "double")
        {
            if (Level == "before")
            {
                // In a "before" level both fruit groups must be empty; in an "after" level one
                // empty group is enough.
                if (GameObject.FindWithTag("fruits") == null && GameObject.FindWithTag("TopFruites") == null && GameObject.Find("LevelFailObj(Clone)") == null)
                {
                    StartCoroutine("LevelFail");
                    LevelSuccessScript.IsDialogComplete = true;
                }
            }
            else if (Level == "after")
            {
                if ((GameObject.FindWithTag("fruits") == null || GameObject.FindWithTag("TopFruites") == null) && GameObject.Find("LevelFailObj(Clone)") == null)
                {
                    StartCoroutine("LevelFail");
                    LevelSuccessScript.IsDialogComplete = true;
                }
            }
            if (GameObject.FindWithTag("TopFruites") == null && GameObject.FindWithTag("fruits") == null)
            {
                if (gameObject.name == "bee" || gameObject.name == "BeeBig" || gameObject.tag == "Enemy")
                {
                    if (transform.position.x >= 4.33f)
                    {
                        Destroy(gameObject);
                    }
                }
            }

            if (gameObject.name == "bee" || gameObject.name == "BeeBig" || gameObject.tag == "Enemy")
            {
                if ((int)transform.eulerAngles.y == 180)
                {
                    if (transform.position.x >= 4.33f)
                    {
                        Destroy(gameObject);
                    }
                }
            }
        }

        // While the game runs, the object is nudged 0.01 right on one frame and back on the next,
        // so it alternates without drifting. At timeScale 0 both branches are skipped and it keeps
        // whichever offset it had.
        if (IsAddt && Time.timeScale == 1)
        {
            IsAddt = false;
            this.transform.position = new Vector3(this.transform.position.x + 0.01f, this.transform.position.y, this.transform.position.z);

        }
        else if (Time.timeScale == 1)
        {
            IsAddt = true;
            this.transform.position = new Vector3(this.transform.position.x - 0.01f, this.transform.position.y, this.transform.position.z);
        }

        if (GameObject.FindGameObjectWithTag("wall") == null)
        {
            WallTrigger = false;
        }

        // With no wall left, a walker not carrying fruit resets the hit animation, silences the
        // wall sound and walks on. Bees skip this branch and fall through to the facing checks.
        if (GameObject.FindGameObjectWithTag("wall") == null && !IsFruit && gameObject.name != "bee" && gameObject.name != "BeeBig")
        {
            animate = GetComponent<Animator>();
            animate.SetInteger("hit_active", 0);
            AudioSourceWall.Stop();
            rigidbody2D.velocity = new Vector2(x, y);

        }
        else if ((int)transform.eulerAngles.y != 180 && !IsFruit && !WallTrigger)
        {
            rigidbody2D.velocity = new Vector2(x, y);

        }
        else if (WallTrigger)
        {
            // At the wall the velocity is held at zero while OnTriggerStay2D paces the blows.
            rigidbody2D.velocity = new Vector2(0, 0);
        }
        else if ((int)transform.eulerAngles.y == 180)
        {
            // Turned round: the same speed with x mirrored, so it walks back the way it came.
            rigidbody2D.velocity = new Vector2(-x, y);
        }
    }
    /// <summary>
    /// Sets red1's x scale from a child count: 3, 4 and 5 give 0.3, 0.6 and 0.9. A count of 6 gives
    /// full width, stops the object, starts dad_active and destroys it one second later. Other
    /// counts change nothing.
    /// </summary>
    void CountArrow(int childs)
    {
        if (childs == 3)
        {

            red1.transform.localScale = new Vector3(.3f, red1.transform.localScale.y, red1.transform.localScale.z);
        }
        if (childs == 4)
        {
            red1.transform.localScale = new Vector3(.6f, red1.transform.localScale.y, red1.transform.localScale.z);
        }
        if (childs == 5)
        {
            red1.transform.localScale = new Vector3(.9f, red1.transform.localScale.y, red1.transform.localScale.z);
        }
        if (childs == 6)
        {
            red1.transform.localScale = new Vector3(1, red1.transform.localScale.y, red1.transform.localScale.z);
            Debug.Log("childs = " + childs);
            rigidbody2D.velocity = new Vector2(0, 0);
            animate = GetComponent<Animator>();
            animate.SetInteger("dad_active", 1);
            Destroy(gameObject, 1);
        }
    }
    void OnCollisionEnter2D(Collision2D coll)
    {

    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Arrow hit: the walker stops, starts its death animation and keeps the arrow's first
        // child stuck on itself.
        if (coll.gameObject.name == "arrow_head")
        {
            rigidbody2D.velocity = new Vector2(0, 0);
            animate = GetComponent<Animator>();
            animate.SetInteger("dad_active", 1);
            // Destroy is deferred to the end of the frame, so the next line can still reach the
            // arrow's child and reparent it before the arrow goes.
            Destroy(coll.transform.gameObject);
            coll.transform.GetChild(0).parent = transform;
            if (ComeIn == "Monster")
            {

                Destroy(transform.Find("arrow_tail").gameObject);
            }

            // The death clip is chosen by exact object name. Spawned copies carry the "(Clone)"
            // suffix, so both forms are listed.
            if (gameObject.name == "Capman" || gameObject.name == "Capman1" || gameObject.name == "Capman(Clone)" || gameObject.name == "Capman1(Clone)")
            {
                AudioSourceDie.clip = Resources.Load("DeathBona1") as AudioClip;
            }
            else if (gameObject.name == "NoCape" || gameObject.name == "Female" || gameObject.name == "NoCape1" || gameObject.name == "Female1")
            {
                AudioSourceDie.clip = Resources.Load("DeathBona2") as AudioClip;
            }
            else if (gameObject.name == "NoCape(Clone)" || gameObject.name == "Female(Clone)" || gameObject.name == "NoCape1(Clone)" || gameObject.name == "Female1(Clone)")
            {
                AudioSourceDie.clip = Resources.Load("DeathBona2") as AudioClip;
            }
            else if (gameObject.name == "bee" || gameObject.name == "BeeBig")
            {
                AudioSourceDie.clip = Resources.Load("DeathBee") as AudioClip;
            }
            else if (gameObject.name == "Rabit" || gameObject.name == "Rabit(Clone)")
            {
                AudioSourceDie.clip = Resources.Load("sounds/RabitDeath") as AudioClip;
            }
            AudioSourceDie.Play();
            // Destroy(coll) removes only the arrow's Collider2D component, not a GameObject.
            Destroy(coll);


            if (gameObject.name == "bee" || gameObject.name == "BeeBig")
            {
                Destroy(gameObject, 0.35f);
            }
            else
            {
                // Other walkers live until the death clip ends, because the AudioSource playing it
                // sits on this object and would stop with it.
                Destroy(gameObject, AudioSourceDie.clip.length);
            }
        }

        if (coll.gameObject.name == "f4")
        {
            AudioSourceNutsFall.clip = Resources.Load("sounds/NutsFall") as AudioClip;
            AudioSourceNutsFall.Play();
            // IsFruit blocks the forward-walk branches in Update; with the 180 turn, Update keeps
            // the mirrored velocity.
            IsFruit = true;
            transform.eulerAngles = new Vector3(0f, 180f, 0f);
            rigidbody2D.velocity = new Vector2(-x, y);
            transform.GetChild(0).gameObject.SetActive(true);
            // Counts the fruits left in both groups and changes the sprite of the object tagged
            // "fruite" plus that count. For example, two "fruits" and one "TopFruites" left give
            // tag "fruite3", whose sprite becomes "crass".
            int Fruits = GameObject.FindGameObjectsWithTag("fruits").Length + GameObject.FindGameObjectsWithTag("TopFruites").Length;
            GameObject.FindWithTag("fruite" + Fruits).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("crass");
            Destroy(coll.gameObject);
        }

        // Turns the walker round like the "f4" case, but without the sound, the child or the fruit
        // count.
        if (coll.gameObject.name == "EnemyReturn")
        {
            IsFruit = true;
            transform.eulerAngles = new Vector3(0f, 180f, 0f);
            rigidbody2D.velocity = new Vector2(-x, y);

        }

        if (coll.gameObject.name == "wall4" && Time.time > nextHitTime)
        {
            WallTrigger = true;

            // nextHitTime is 0 only on the first wall contact, so the stop and hit animation start
            // once. Afterwards nextHitTime paces the blows in OnTriggerStay2D.
            if (nextHitTime == 0)
            {

                rigidbody2D.velocity = new Vector2(0, 0);
                animate = GetComponent<Animator>();
                animate.SetInteger("hit_active", 1);
                nextHitTime = Time.time + LoopTime;
            }

        }
    }

    /// <summary>
    /// Waits 0.2 s of scaled time, shows the fail screen, stops the boss waves, then freezes the
    /// game with timeScale 0. Only the first of the LevelFails started meanwhile shows it.
    /// </summary>
    IEnumerator LevelFail()
    {
        yield return new WaitForSeconds(0.2f);
        if (GameObject.Find("LevelFailObj(Clone)") != null) yield break;
        AudioSourceEnd.clip = Resources.Load("sounds/End") as AudioClip;
        AudioSourceEnd.volume = 1;
        AudioSourceEnd.Play();
        Instantiate(Resources.Load("LevelFailObj"));
        Monster.AnimationMode = false;
        // timeScale 0 also stops the 0.01 nudge in Update, which only runs at timeScale 1.
        Time.timeScale = 0;

    }

    void OnTriggerStay2D(Collider2D coll)
    {
        // While inside the wall trigger, each LoopTime seconds adds 0.03 to the shared
        // wall_collide.POWER and plays the break sound. With LoopTime 1, ten seconds at the wall
        // add about 0.3. The first blow comes one LoopTime after contact, since OnTriggerEnter2D
        // set nextHitTime.
        if (coll.gameObject.name == "wall4" && Time.time > nextHitTime && gameObject.name != "bee" && gameObject.name != "BeeBig")
        {
            nextHitTime = Time.time + LoopTime;
            wall_collide.POWER += 0.03f;
            AudioSourceWall.Play();
        }
    }
}
