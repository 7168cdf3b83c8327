/*
 * Fills one friend row (rank, name, score and picture) either from an image URL downloaded in a
 * coroutine or from a ready texture resampled to 50 by 50. Awake must have cached the row's child
 * components before SetInfo is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyFriendData : MonoBehaviour
{
    int m_iIndex;
    string m_strFriendName;
    string m_strScore;
    string m_strImageURL;
    Texture2D m_imageTex;
    

    SpriteText m_indexText;
    UIButton m_friendIcon;
    SpriteText m_friendNameText;
    SpriteText m_ScoreText;

    void Awake()
    {
        m_indexText = transform.Find("index").GetComponent<SpriteText>();
        m_friendIcon = transform.Find("image").GetComponent<UIButton>();
        m_friendNameText = transform.Find("name").GetComponent<SpriteText>();
        m_ScoreText = transform.Find("score").GetComponent<SpriteText>();
    }

    public void SetInfo(int index, string friendName, string score, string imageUrl)
    {
        m_iIndex = index;
        m_strFriendName = friendName;
        m_strScore = score;
        m_strImageURL = imageUrl;
        m_imageTex = null;

        m_indexText.Text = m_iIndex.ToString();
        m_friendNameText.Text = m_strFriendName;
        m_ScoreText.Text = m_strScore;

        // StartCoroutine needs this object to be active; the icon changes only if the download
        // ends with no error, and otherwise the previous picture stays.
        StartCoroutine(FetchImageUsingURL());
    }

    public void SetInfo(int index, string friendName, string score, Texture2D tex)
    {
        m_iIndex = index;
        m_strFriendName = friendName;
        m_strScore = score;
        // The texture is held by reference, so the resize below also changes the caller's texture.
        m_imageTex = tex;
        m_strImageURL = string.Empty;

        m_indexText.Text = m_iIndex.ToString();
        m_friendNameText.Text = m_strFriendName;
        m_ScoreText.Text = m_strScore;

        FetchImageUsingTexture2D();
    }

    IEnumerator FetchImageUsingURL()
    {
        WWW www = new WWW(m_strImageURL.Trim());
        yield return www;

        if (www.error == null)
            m_friendIcon.SetTexture(www.texture);
    }

    void FetchImageUsingTexture2D()
    {
        if (m_imageTex != null)
        {
            // Resize leaves the pixels undefined, so the picture is sampled down to 50x50 first.
            Color[] icon = new Color[50 * 50];
            for (int i = 0; i < icon.Length; i++)
                icon[i] = m_imageTex.GetPixelBilinear((i % 50 + 0.5f) / 50f, (i / 50 + 0.5f) / 50f);
            m_imageTex.Resize(50, 50);
            m_imageTex.SetPixels(icon);
            m_imageTex.Apply();
            m_friendIcon.SetTexture(m_imageTex);
        }
    }
}
