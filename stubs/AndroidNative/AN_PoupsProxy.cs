// Stand-in for the Android Native plug-in: a native message popup, printed.
using System;

public static class AN_PoupsProxy
{
    public static void showMessage(string title, string message)
    {
        Console.WriteLine("Message: " + title + ": " + message);
    }
}
