/*
 * Runs the boss. While the static AnimationMode flag is on, it plays a fire animation every 10.5 s
 * and, 1.5 s later, spawns six small walkers as its children. Arrows that hit it stay on it
 * briefly, grow a power bar at every fourth hit and destroy it at the sixteenth. Reaching
 * "MonsterStayColidder" spawns LevelMonsterObj and freezes the game. Losing every "fruits" object
 * runs the same delayed LevelFail as MaoveDadObj, which clears AnimationMode.
 */
using UnityEngine;
using System.Collections;

public class Monster : MonoBehaviour
{
    /// <summary>
    /// Static, so one flag gates the waves of every Monster; both LevelFail coroutines set it
    /// false.
    /// </summary>
    public static bool AnimationMode = false;
    Animator anim;
    public float x;
    public float y;
    bool IsAnimate;
    string btn_type;
    GUITexture MyTexture;
    float t1;
    AudioSource AudioSourceMonsterElectric;
    AudioSource AudioSourceMonsterArrow;
    AudioSource AudioSourceMonsterDie;
    AudioSource AudioSourceEnd;
    GameObject RedPower;
    int j = 1;
    int Counter;
    float EnemyTime;

    int NoOfArrows;
    public static bool IsContinue;
    // Use this for initialization
    void Start()
    {
        rigidbody2D.velocity = new Vector2(x, y);

        AudioSourceMonsterElectric = gameObject.AddComponent<AudioSource>();
        AudioSourceMonsterElectric.loop = false;
        AudioSourceMonsterElectric.clip = Resources.Load("sounds/MonsterElectric") as AudioClip;

        AudioSourceMonsterArrow = gameObject.AddComponent<AudioSource>();
        AudioSourceMonsterArrow.loop = false;
        AudioSourceMonsterArrow.clip = Resources.Load("sounds/MonsterArrow") as AudioClip;

        AudioSourceMonsterDie = gameObject.AddComponent<AudioSource>();
        AudioSourceMonsterDie.loop = false;
        AudioSourceMonsterDie.clip = Resources.Load("sounds/MonsterDeath") as AudioClip;


        AudioSourceEnd = gameObject.AddComponent<AudioSource>();
        AudioSourceEnd.loop = false;
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The boss fails the level only on the "fruits" tag; "TopFruites" objects are not checked
        // here.
        if (GameObject.FindWithTag("fruits") == null && GameObject.Find("LevelFailObj(Clone)") == null)
        {
            StartCoroutine("LevelFail");
            LevelSuccessScript.IsDialogComplete = true;
        }
        if (AnimationMode)
        {
            // EnemyTime starts at 0, so the first wave starts on the first frame with
            // AnimationMode on. Each wave books the next 10.5 s later: waves at 3 s, 13.5 s, 24 s.
            if (Time.time > EnemyTime)
            {
                EnemyTime = Time.time + 10.5f;
                StartCoroutine("Sound", 1);
                CallAnimationOne(1);
            }
        }
    }
    /// <summary>
    /// Counts direct children named arrow_tail; deeper descendants are not checked.
    /// </summary>
    int CountArrow()
    {
        int j = 0;
        for (int i = 0; i < transform.childCount; ++i)
        {
            if (transform.GetChild(i).name == "arrow_tail")
            {
                j += 1;
            }
        }
        return j;
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Reaching this trigger ends the fight: the boss stops, LevelMonsterObj is spawned and the
        // game is frozen with timeScale 0.
        if (coll.gameObject.name == "MonsterStayColidder")
        {
            rigidbody2D.velocity = new Vector2(0, 0);
           Instantiate(Resources.Load("LevelMonsterObj"));
            Time.timeScale = 0;
        }

        if (coll.gameObject.name == "arrow_head")
        {

            StartCoroutine("Sound", 2);
            CallAnimationOne(2);
            // Find searches direct children only, so the arrow needs an arrow_tail child and the
            // boss a MonsterPower child holding RedPower.
            coll.transform.Find("arrow_tail").parent = transform;
            transform.Find("MonsterPower").gameObject.SetActive(true);
            RedPower = transform.Find("MonsterPower").Find("RedPower").gameObject;
            Destroy(coll.transform.gameObject);

            NoOfArrows++;

            // Each tail is removed after 1 s so they don't pile up. The tail just moved here is the
            // last child; Find would return an older one.
            Destroy(transform.GetChild(transform.childCount - 1).gameObject, 1);
            // The bar grows only at multiples of four. Hits 1 to 3 leave it unchanged, the 10th
            // leaves it at 0.6, and the 16th fills it and kills the boss. Hits after 16 match no
            // step.
            if (NoOfArrows == 4)
            {
                RedPower.transform.localScale = new Vector3(.3f, RedPower.transform.localScale.y, RedPower.transform.localScale.z);

            }
            if (NoOfArrows == 8)
            {
                RedPower.transform.localScale = new Vector3(.6f, RedPower.transform.localScale.y, RedPower.transform.localScale.z);

            }
            if (NoOfArrows == 12)
            {
                RedPower.transform.localScale = new Vector3(.9f, RedPower.transform.localScale.y, RedPower.transform.localScale.z);

            }
            if (NoOfArrows == 16)
            {
                RedPower.transform.localScale = new Vector3(1, RedPower.transform.localScale.y, RedPower.transform.localScale.z);
                anim.SetInteger("MonsterEndState", 1);
                AudioSourceMonsterDie.Play();
                // Destroy waits for the clip length, so the death sound on this object finishes.
                Destroy(gameObject, AudioSourceMonsterDie.clip.length);
            }
        }
    }
    /// <summary>
    /// Type 1 is the fire wave and type 2 the arrow hit; AnimationEnd sets the same Animator
    /// integer back to 0 afterwards.
    /// </summary>
    void CallAnimationOne(int Type)
    {
        if (Type == 1)
        {
            anim.SetInteger("MonsterFire", 1);
            StartCoroutine("AnimationEnd", 1);
        }
        if (Type == 2)
        {

            anim.SetInteger("MonsterArrowState", 1);
            StartCoroutine("AnimationEnd", 2);
        }
    }
    IEnumerator LevelFail()
    {
        yield return new WaitForSeconds(0.2f);
        // Each frame of the wait may start another LevelFail; only the first shows the screen.
        if (GameObject.Find("LevelFailObj(Clone)") != null) yield break;
        AudioSourceEnd.clip = Resources.Load("sounds/End") as AudioClip;
        AudioSourceEnd.volume = 1;
        AudioSourceEnd.Play();
        Instantiate(Resources.Load("LevelFailObj"));
        AnimationMode = false;
        Time.timeScale = 0;

    }
    /// <summary>
    /// Play runs as soon as StartCoroutine is called, and the caller goes on without waiting for
    /// the two-second yield.
    /// </summary>
    IEnumerator Sound(int Type)
    {
        if (Type == 1)
        {
            AudioSourceMonsterElectric.Play();
            yield return new WaitForSeconds(2);
        }
        if (Type == 2)
        {
            AudioSourceMonsterArrow.Play();
            yield return new WaitForSeconds(2);
        }


    }
    IEnumerator AnimationEnd(int Type)
    {
        anim = GetComponent<Animator>();
        if (Type == 1)
        {
            yield return new WaitForSeconds(1.5f);
            anim.SetInteger("MonsterFire", 0);
            // Instantiate names the copies "Capman(Clone)", "NoCape(Clone)" and "Female(Clone)",
            // the forms MaoveDadObj matches for death clips. The variables ending in 1 still hold
            // copies named without the 1.
            GameObject Capman = Instantiate(Resources.Load("Capman")) as GameObject;
            GameObject NoCape = Instantiate(Resources.Load("NoCape")) as GameObject;
            GameObject Female = Instantiate(Resources.Load("Female")) as GameObject;
            GameObject NoCape1 = Instantiate(Resources.Load("NoCape")) as GameObject;
            GameObject Female1 = Instantiate(Resources.Load("Female")) as GameObject;
            GameObject Capman1 = Instantiate(Resources.Load("Capman")) as GameObject;
            Capman.transform.localScale = new Vector2(.07f, .07f);
            NoCape.transform.localScale = new Vector2(.07f, .07f);
            Female.transform.localScale = new Vector2(.07f, .07f);

            NoCape1.transform.localScale = new Vector2(.07f, .07f);
            Female1.transform.localScale = new Vector2(.07f, .07f);
            Capman1.transform.localScale = new Vector2(.07f, .07f);

            // Positions are set while the copies have no parent, so they are world positions: a
            // row at y -1.5 from x 0.1 to 2.1 in steps of 0.4. Assigning the parent afterwards
            // keeps those world positions and scales, and the row then moves with the boss.
            Capman.transform.localPosition = new Vector3(.1f, -1.5f, -1f);
            NoCape.transform.localPosition = new Vector3(.5f, -1.5f, -1f);
            Female.transform.localPosition = new Vector3(.9f, -1.5f, -1f);
            NoCape1.transform.localPosition = new Vector3(1.3f, -1.5f, -1f);
            Female1.transform.localPosition = new Vector3(1.7f, -1.5f, -1f);
            Capman1.transform.localPosition = new Vector3(2.1f, -1.5f, -1f);

            Capman.transform.parent = transform;
            NoCape.transform.parent = transform;
            Female.transform.parent = transform;
            NoCape1.transform.parent = transform;
            Capman1.transform.parent = transform;
            Female1.transform.parent = transform;
        }
        if (Type == 2)
        {
            // The arrow reaction lasts 1 s of scaled time before MonsterArrowState returns to 0.
            yield return new WaitForSeconds(1f);
            anim.SetInteger("MonsterArrowState", 0);
        }


    }
}
