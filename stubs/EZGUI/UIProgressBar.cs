// Stand-in for the EZ GUI plug-in: a progress bar whose value runs from 0 to 1.
using System;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    private float m_value;

    public float Value
    {
        get { return m_value; }
        set { m_value = Math.Clamp(value, 0f, 1f); }
    }
}
