/*
 * Measures frames per second: Update counts frames, and each time a full second of real time has
 * passed it writes the count into m_strFPS and starts a new count. Start caps the frame rate at 60
 * and sets the first deadline.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    private float m_fNextTime = 0;
    private int m_iFrames = 0;
    private string m_strFPS = string.Empty;
    private string m_strVersion = string.Empty;

    Rect rect = new Rect(50, 100, 200, 50);

    public bool ShowOnScreen = true;

    SpriteText stFPS;

    void Start()
    {
    	Application.targetFrameRate = 60;
        if(ShowOnScreen)
        {
            m_strFPS = "FPS: "+m_iFrames;
        }
        m_fNextTime = Time.realtimeSinceStartup + 1.0f;
    }

    void Update()
    {
        m_iFrames ++;

        if(Time.realtimeSinceStartup >= m_fNextTime)
        {
            if(ShowOnScreen)
            {
                m_strFPS = "FPS: "+m_iFrames;
            }
            m_iFrames = 0;
            m_fNextTime = Time.realtimeSinceStartup + 1.0f;
        }
    }

    void OnGUI()
    {
        if(ShowOnScreen)
        {
        }
    }
}
