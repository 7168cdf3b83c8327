// Stand-in for the EZ GUI plug-in: the interface every control implements, and the delegate a control calls when it is used.
using UnityEngine;

public interface IUIObject
{
    GameObject gameObject { get; }
}

public delegate void EZValueChangedDelegate(IUIObject obj);
