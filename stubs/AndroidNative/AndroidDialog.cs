// Stand-in for the Android Native plug-in: a native two-button dialog that waits for the player's answer.
using System;

public enum AndroidDialogResult
{
    YES = 0,
    NO = 1
}

public class AndroidDialog
{
    private static AndroidDialog s_current;

    public string title;
    public string message;
    public string yes;
    public string no;

    private bool m_answered;

    public event Action<AndroidDialogResult> OnComplete;

    // The dialog waiting for an answer, or null.
    public static AndroidDialog Current
    {
        get { return s_current; }
    }

    public static AndroidDialog Create(string title, string message)
    {
        return Create(title, message, "Yes", "No");
    }

    public static AndroidDialog Create(string title, string message, string yes, string no)
    {
        AndroidDialog dialog = new AndroidDialog();
        dialog.title = title;
        dialog.message = message;
        dialog.yes = yes;
        dialog.no = no;
        s_current = dialog;
        Console.WriteLine("Dialog: " + title + ": " + message + " [" + yes + " / " + no + "]");
        return dialog;
    }

    public void Answer(AndroidDialogResult result)
    {
        if (m_answered)
        {
            return;
        }
        m_answered = true;

        // Cleared first, so a dialog opened by the answer's handler stays the current one.
        if (s_current == this)
        {
            s_current = null;
        }
        if (OnComplete != null)
        {
            OnComplete(result);
        }
    }
}
