/*
 * Wall with a power bar. Start shows a full-screen interstitial found by object name, resets the
 * static POWER to 0, caches the "red" bar under "power_scale" and adds a looping AudioSource. Each
 * frame, Update stretches the red bar to POWER and swaps the "wall4" sprite according to which
 * POWER band applies. The bar is shown when one of the listed characters first enters this
 * trigger.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class wall_collide : MonoBehaviour {


    private float ActionTime;
    private Animator anim;

    GameObject red;

    private int CountCollide;

    /// <summary>
    /// Public and static, so any code can change it; Start sets it back to 0 on each load of this
    /// wall.
    /// </summary>
    public static float POWER = 0;
    private Sprite WallChange;

    public AudioSource AudioSourceWall;

	AdmobVNTIS_Interstitial ShowAddFullScreen;
    void Start()
    {
		ShowAddFullScreen = (AdmobVNTIS_Interstitial)GameObject.Find ("AdmobVNTISInterstitialObject").GetComponent ("AdmobVNTIS_Interstitial");
		ShowAddFullScreen.showInterstitial ();
        POWER = 0;


       red = transform.Find("power_scale").Find("red").gameObject;

        AudioSourceWall = gameObject.AddComponent<AudioSource>();
        AudioSourceWall.loop = true;


    }

    void Update()
    {

        // Only the x scale is replaced; for example, POWER 0.5 gives the bar an x scale of 0.5,
        // and y and z stay unchanged.
        red.transform.localScale = new Vector3(POWER, red.transform.localScale.y, red.transform.localScale.z);

        // Values between bands, such as 0.25 or 0.55, leave the current sprite as it is. A value
        // of 0.9 falls into the wall44 band, because the earlier branch is checked first.
        if (POWER >= 0.1 && POWER <= 0.2)
        {
            WallChange = Resources.Load<Sprite>("wall41");
            GameObject.Find("wall4").GetComponent<SpriteRenderer>().sprite = WallChange;
        }

        else if (POWER >= 0.3 && POWER <= 0.5)
        {


            WallChange = Resources.Load<Sprite>("wall42");
            GameObject.Find("wall4").GetComponent<SpriteRenderer>().sprite = WallChange;
        }
        else if (POWER >= 0.6 && POWER <= 0.7)
        {

            WallChange = Resources.Load<Sprite>("wall43");
            GameObject.Find("wall4").GetComponent<SpriteRenderer>().sprite = WallChange;
        }
        else if (POWER >= 0.8 && POWER <= 0.9)
        {

            WallChange = Resources.Load<Sprite>("wall44");
            GameObject.Find("wall4").GetComponent<SpriteRenderer>().sprite = WallChange;
        }

        else if (POWER >= 0.9 && POWER <= 1)
        {

            WallChange = Resources.Load<Sprite>("wall45");
            GameObject.Find("wall4").GetComponent<SpriteRenderer>().sprite = WallChange;
        }

        else if (POWER >= 1)
        {
           
            // A POWER of exactly 1 is caught by the wall45 band, so the wall is destroyed only
            // when POWER goes above 1.
            Destroy(gameObject);
        }

    }

    void OnCollisionEnter2D(Collision2D coll)
    {
    }
    void OnTriggerEnter2D(Collider2D coll)
    {

        if (coll.gameObject.name == "man11" || coll.gameObject.name == "Man12" || coll.gameObject.name == "Capman" || coll.gameObject.name == "Female" || coll.gameObject.name == "NoCape" || coll.gameObject.name == "Rabit")
        {
            CountCollide++;
            // Only the first matching entry shows the bar; later entries just raise the count.
            if (CountCollide == 1)
            {
                transform.Find("power_scale").gameObject.SetActive(true);
            }
        }
    }

    private IEnumerator DestroyWall()
    {
        yield return new WaitForSeconds(0.5f);
    }
}
