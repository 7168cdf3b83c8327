// Stand-in for the EZ GUI plug-in: the base of its sprites, with the tint colour the scripts fade.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
    private Color m_color = new Color(1f, 1f, 1f, 1f);

    public Color Color
    {
        get { return m_color; }
        set { m_color = value; }
    }
}
