/*
 * Ends the level once no object tagged Monster1 is left, checked every frame. On level 8 it plays
 * the end sound, spawns the completion object, sets the static IsDialogComplete flag and stops
 * game time. On any other level it plays the sound, sets the flag and loads level 14.
 */
using UnityEngine;
public class MonsterDie : MonoBehaviour {
    public static bool IsDialogComplete=false;
    private AudioSource AudioSourceSuccess;
    private int Call=1;
	// Use this for initialization
    void Start()
    {
        AudioSourceSuccess = gameObject.AddComponent<AudioSource>();
        AudioSourceSuccess.clip = Resources.Load("sounds/End") as AudioClip;
        AudioSourceSuccess.loop = false;
    }
	// Update is called once per frame
	void Update () {
        if(Application.loadedLevel==8)
        {
            // Update still runs while timeScale is 0, so the search for the spawned clone is what
            // keeps the sound and the spawn from repeating on later frames.
            if (GameObject.FindGameObjectWithTag("Monster1") == null && GameObject.Find("LevelComplateObj(Clone)") == null)
            {
                AudioSourceSuccess.Play();
                Instantiate(Resources.Load("LevelComplateObj"));
                IsDialogComplete = true;
                Time.timeScale = 0;
            }
        }
        else
        {
            if (GameObject.FindGameObjectWithTag("Monster1") == null && GameObject.Find("LevelComplateObj(Clone)") == null)
            {
                AudioSourceSuccess.Play();
                IsDialogComplete = true;
                Application.LoadLevel(14);
            }
        }
	}
}
