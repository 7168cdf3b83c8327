// Stand-in for the EZ GUI plug-in: the manager that passes input to the controls and can block it.
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public enum RAY_ACTIVE_STATE
    {
        Inactive,
        Momentary,
        Constant
    }

    private static UIManager s_instance;

    public bool blockInput;

    private RAY_ACTIVE_STATE m_rayActive = RAY_ACTIVE_STATE.Inactive;

    public static UIManager instance
    {
        get { return s_instance; }
    }

    public RAY_ACTIVE_STATE RayActive
    {
        get { return m_rayActive; }
        set { m_rayActive = value; }
    }

    void Awake()
    {
        s_instance = this;
    }
}
