// Stand-in for the ad plug-in's interstitial component: no ad service is reached and nothing is
// shown; it only prints that an interstitial was asked for.
using System;
using UnityEngine;

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
    public void showInterstitial()
    {
        Console.WriteLine("ad: interstitial asked for (stand-in, nothing shown)");
    }
}
