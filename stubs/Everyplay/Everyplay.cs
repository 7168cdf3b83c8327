// Stand-in for the Everyplay SDK: gameplay video recording, keeping whether it records and whether a recording exists.
using System;

public static class Everyplay
{
    private static bool s_isRecording;
    private static bool s_hasRecording;

    public static bool IsRecording
    {
        get { return s_isRecording; }
    }

    /// <summary>
    /// Show only prints; the SDK opens its own Everyplay view.
    /// </summary>
    public static void Show()
    {
        Console.WriteLine("Everyplay: opened");
    }

    public static void StartRecording()
    {
        if (s_isRecording)
        {
            return;
        }
        s_isRecording = true;
        Console.WriteLine("Everyplay: recording started");
    }

    public static void StopRecording()
    {
        if (!s_isRecording)
        {
            return;
        }
        s_isRecording = false;
        s_hasRecording = true;
        Console.WriteLine("Everyplay: recording stopped");
    }

    public static void ShowSharingModal()
    {
        if (s_hasRecording)
        {
            Console.WriteLine("Everyplay: sharing the last recording");
        }
    }

    public static void PlayLastRecording()
    {
        if (s_hasRecording)
        {
            Console.WriteLine("Everyplay: playing the last recording");
        }
    }
}
