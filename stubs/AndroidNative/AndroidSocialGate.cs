// Stand-in for the Android Native plug-in: the system share sheet, printing what is shared.
using System;
using UnityEngine;

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
    {
        Console.WriteLine("Share intent: " + caption + ": " + message);
    }
}
