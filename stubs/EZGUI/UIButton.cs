// Stand-in for the EZ GUI plug-in: a button that calls its delegate when it gets its invoke event.
using UnityEngine;

public class UIButton : SpriteRoot, IUIObject
{
    public bool deleted;
    public bool repeat;
    public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;

    protected bool m_controlIsEnabled = true;

    private CONTROL_STATE m_ctrlState = CONTROL_STATE.NORMAL;
    private EZValueChangedDelegate m_changeDelegate;
    private Texture2D m_texture;

    GameObject IUIObject.gameObject
    {
        get { return gameObject; }
    }

    public bool controlIsEnabled
    {
        get { return m_controlIsEnabled; }
        set
        {
            m_controlIsEnabled = value;
            m_ctrlState = value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED;
        }
    }

    public CONTROL_STATE controlState
    {
        get { return m_ctrlState; }
    }

    // The texture last given to SetTexture.
    public Texture2D Texture
    {
        get { return m_texture; }
    }

    public void SetValueChangedDelegate(EZValueChangedDelegate del)
    {
        m_changeDelegate = del;
    }

    public void SetTexture(Texture2D tex)
    {
        m_texture = tex;
    }

    public bool IsHidden()
    {
        return !gameObject.activeInHierarchy;
    }

    public virtual void OnInput(ref POINTER_INFO ptr)
    {
        // A deleted, disabled or hidden control takes no input, nor does any while the manager blocks it.
        if (deleted || !m_controlIsEnabled || IsHidden())
        {
            return;
        }
        if (UIManager.instance != null && UIManager.instance.blockInput)
        {
            return;
        }

        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            m_ctrlState = CONTROL_STATE.ACTIVE;
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            m_ctrlState = CONTROL_STATE.NORMAL;
        }

        if (ptr.evt == whenToInvoke && m_changeDelegate != null)
        {
            m_changeDelegate(this);
        }
    }
}
