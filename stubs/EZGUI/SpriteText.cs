// Stand-in for the EZ GUI plug-in: a text label with its text and colour.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    private string m_text = string.Empty;
    private Color m_color = new Color(1f, 1f, 1f, 1f);

    public string Text
    {
        get { return m_text; }
        set { m_text = value; }
    }

    public Color Color
    {
        get { return m_color; }
        set { m_color = value; }
    }
}
