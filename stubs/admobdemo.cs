// Stand-in for the AdMob plugin's ad script (an ad service, not rebuilt): no ad is shown, the
// request is printed.
using System;
using UnityEngine;

public class admobdemo : MonoBehaviour
{
    public static admobdemo Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowFullScreen()
    {
        Console.WriteLine("ad: full-screen ad asked for");
    }
}
