/*
 * Shows one shared popup through static methods. Awake stores the single instance's object,
 * buttons and labels in static fields, wires the buttons and hides the popup. ShowPopup fills the
 * texts, shows the buttons for the chosen type and keeps a callback. A button press closes the
 * popup first, then calls that callback with "yes", "no" or an empty string.
 */
using UnityEngine;

public class GenericPopup : MonoBehaviour {

    public enum PopupType
    {
        None,
        Confirm,
        YesNo,
    }

    private static SpriteText m_title;
    private static SpriteText m_msg1;
    private static SpriteText m_msg2;
    private static SpriteText m_confirmText;
    private static UIButton m_confirmButton;
    private static UIButton m_yesButton;
    private static UIButton m_noButton;
   
    private static PopupType m_popupType;

    private static System.Action<string> m_callback;

    /// <summary>
    /// Assigned in Awake. Until then ShowPopup does nothing, so a popup requested before this
    /// object wakes is dropped.
    /// </summary>
    public static GameObject m_gameObject;

	// Use this for initialization
    void Awake()
    {
        m_gameObject = gameObject;

        m_confirmButton = transform.Find("CC/confirm_button").GetComponent<UIButton>();
        m_yesButton = transform.Find("CC/yes_button").GetComponent<UIButton>();
        m_noButton = transform.Find("CC/no_button").GetComponent<UIButton>();
      
        m_title = transform.Find("CC/heading").GetComponent<SpriteText>();
        m_msg1 = transform.Find("CC/msg1").GetComponent<SpriteText>();
        m_msg2 = transform.Find("CC/msg2").GetComponent<SpriteText>();
        m_confirmText = transform.Find("CC/confirm_button/confirm_text").GetComponent<SpriteText>();


        m_confirmButton.SetValueChangedDelegate(ConfirmButtonDelegate);

        m_yesButton.SetValueChangedDelegate(YesButtonDelegate);
        m_noButton.SetValueChangedDelegate(NoButtonDelegate);

        // The popup starts hidden, which also deactivates the object that just ran Awake.
        ClosePopup();
    }
    
    void CloseButtonDelegate(IUIObject obj)
    {
        if(m_popupType == PopupType.None)
        {
            return;
        }   

        AudioManager.Play("buttonclick");
        ClosePopup();
    }

    private static void ClosePopup()
    {       
        m_confirmButton.gameObject.SetActive(false);
        m_yesButton.gameObject.SetActive(false);
        m_noButton.gameObject.SetActive(false);
      
        m_gameObject.SetActive(false);
    }

    void ConfirmButtonDelegate(IUIObject obj)
    {
        // Closing comes before the callback, so the callback can call ShowPopup to open a
        // follow-up popup without it being hidden again.
        ClosePopup();
       
        if(m_callback != null)
        {
            // Confirm reports an empty string, while the YesNo buttons report "yes" or "no".
            m_callback(string.Empty);
        }
    }

    void BuyButtonDelegate(IUIObject obj)
    {
        ClosePopup();

        if (m_callback != null)
        {
            m_callback(string.Empty);
        }
    }

    void YesButtonDelegate(IUIObject obj)
    {
        ClosePopup();
        if (m_callback != null)
        {
            m_callback("yes");
        }
    }

    void NoButtonDelegate(IUIObject obj)
    {
        ClosePopup();
        if (m_callback != null)
        {
            m_callback("no");
        }
    }

    public static void ShowPopup(string title, string msg1, string msg2, string buttonCaption, PopupType type, System.Action<string> callback, bool showArrow = false)
    {
        // m_gameObject stays null until Awake runs, so an early call returns without showing
        // anything.
        if (m_gameObject == null)
            return;

        m_popupType = type;
        m_callback = callback;

        m_gameObject.SetActive(true);

        m_title.Text = title;
        m_msg1.Text = msg1;
        m_msg2.Text = msg2;
        
        // All buttons are hidden first, so buttons from a previous type never stay visible. The
        // None type shows the texts with no buttons.
        m_confirmButton.gameObject.SetActive(false);
        m_yesButton.gameObject.SetActive(false);
        m_noButton.gameObject.SetActive(false);
      
        switch (m_popupType)
        {
            case PopupType.None:
                break;
            case PopupType.Confirm:
                m_confirmButton.gameObject.SetActive(true);
                break;
            case PopupType.YesNo:
                m_yesButton.gameObject.SetActive(true);
                m_noButton.gameObject.SetActive(true);
                break;
        }

        // The caption always goes to the confirm button's label. For YesNo it is still set, but
        // that button stays hidden.
        m_confirmText.Text = buttonCaption;
    }

    public static void HidePopup()
    {
        ClosePopup();
    }
}
