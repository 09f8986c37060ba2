// A stand-in for the Google Analytics plug-in's GoogleAnalytics component; it is not Google
// Analytics. It is the instance once it wakes, and writes the screens it is told of.
using System;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    void Awake() => instance = this;

    public void LogScreen(string title) => Console.WriteLine("[analytics] screen " + title);
}
