// Stand-in for the banner ad service (ADGUnitySDK): keeps whether the banner shows and prints a line
// when that changes.
using System;

public static class ADGUnitySDK
{
    public static bool shown { get; private set; }

    static void Set(bool value, string line)
    {
        if (shown != value) Console.WriteLine(line);
        shown = value;
    }

    public static void initADG() => Console.WriteLine("[banner] ready");
    public static void showADG() => Set(true, "[banner] shown");
    public static void hideADG() => Set(false, "[banner] hidden");
    public static void finishADG() => Set(false, "[banner] finished");
}
