/*
 * Counts down from 17 seconds each frame and shows what is left in WallText as minutes and
 * seconds.
 */
using UnityEngine;
public class score : MonoBehaviour
{
    public GUIText WallText;
    private int minutes;
    private int seconds;
    float timmer = 17;

    void Start()
    {

    }

    void Update()
    {


        timmer -= Time.deltaTime;
        seconds = (int)timmer % 60;
        minutes = (int)timmer / 60;

        WallText.text = "Wall destroy :" + minutes + " : " + seconds;


    }
}
