// Stand-in for the UnbiasedTime device clock plug-in: Now() is the device clock; StartAndroid() is
// the Android device's part and only prints that it was asked.
using System;

public class UnbiasedTime
{
    static UnbiasedTime instance;
    public static UnbiasedTime Instance { get { return instance ?? (instance = new UnbiasedTime()); } }

    public DateTime Now() { return DateTime.Now; }

    public void StartAndroid() { UnityEngine.Debug.Log("UnbiasedTime: StartAndroid asked (Android device part, nothing to do here)"); }
}
