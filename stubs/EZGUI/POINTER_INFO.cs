// Stand-in for the EZ GUI plug-in: the pointer event a control receives, and the states a control can be in.
public struct POINTER_INFO
{
    public enum INPUT_EVENT
    {
        NO_CHANGE,
        PRESS,
        RELEASE,
        TAP
    }

    public INPUT_EVENT evt;
}

public enum CONTROL_STATE
{
    NORMAL,
    ACTIVE,
    DISABLED
}
