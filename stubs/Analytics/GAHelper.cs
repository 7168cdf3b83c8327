// Stand-in for the game analytics helper: writes each custom event as one line to the log.
using System;
using System.Globalization;

public static class GAHelper
{
    public static void PostCustomEvent_ST1_ST2_N_V(string category, string action, string label, float value)
    {
        Console.Out.WriteLine("Analytics: " + category + " / " + action + " / " + label + " = " + value.ToString(CultureInfo.InvariantCulture));
    }
}
