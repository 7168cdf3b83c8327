// Stand-in for the iOS Native plug-in: sharing and posting, printed, with the listeners for their results.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ISN_Result
{
    private bool m_isSucceeded;

    public ISN_Result(bool isSucceeded)
    {
        m_isSucceeded = isSucceeded;
    }

    public bool IsSucceeded
    {
        get { return m_isSucceeded; }
    }
}

public class IOSSocialManager : SA_Singleton<IOSSocialManager>
{
    private static Dictionary<string, List<Action>> s_listeners = new Dictionary<string, List<Action>>();
    private static Action<ISN_Result> s_onMailResult;

    public event Action<ISN_Result> OnMailResult
    {
        add { s_onMailResult += value; }
        remove { s_onMailResult -= value; }
    }

    public void addEventListener(string eventName, Action handler)
    {
        List<Action> handlers;
        if (!s_listeners.TryGetValue(eventName, out handlers))
        {
            handlers = new List<Action>();
            s_listeners[eventName] = handlers;
        }
        handlers.Add(handler);
    }

    public void ShareMedia(string text, Texture2D texture)
    {
        Console.WriteLine("iOS share: " + text);
    }

    /// <summary>
    /// Posts always succeed and are reported before returning; the plug-in reports success or
    /// failure once the system dialog closes.
    /// </summary>
    public void TwitterPost(string text, Texture2D texture)
    {
        Console.WriteLine("Twitter post: " + text);
        Dispatch("twitter_post_success");
    }

    public void FacebookPost(string text, Texture2D texture)
    {
        Console.WriteLine("Facebook post: " + text);
        Dispatch("facebook_post_success");
    }

    private static void Dispatch(string eventName)
    {
        List<Action> handlers;
        if (s_listeners.TryGetValue(eventName, out handlers))
        {
            foreach (Action handler in handlers.ToArray())
            {
                handler();
            }
        }
    }
}
