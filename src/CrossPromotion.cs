/*
 * Shows one cross-promotion picture on its own canvas. It stays across scene loads and can be
 * reached through the static Instance. Initialize downloads a text list of promotions, and
 * PreCachePromo picks one by PromoIndex and loads its image in the background. ShowPromotion
 * displays the canvas only once that image is ready and blocks UIManager input while it shows.
 * OpenURL or ClosePromo hide it again and unblock input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrossPromotion : MonoBehaviour {
    private UIManager ezgui_manager;
    private GameObject m_promotion;
    private Image m_image;

    public static CrossPromotion Instance;
    private int m_index;
    private string IOSConfigURL = "https://promo.example/ios/cross_promo/config_v1.txt";
    private string AndroidConfigURL = "https://promo.example/CrossPromotions/Android/config_android.txt";
    /// <summary>
    /// Static, so the entry chosen is shared by every instance and kept across scenes.
    /// </summary>
    public static int PromoIndex = 1;
    public int RedisplayDurationInDay = 1;

    private string m_redirectURL = string.Empty;
    private string m_imageURL = string.Empty;

    /// <summary>
    /// One line of the list: id, picture address, address to open.
    /// </summary>
    private class PromoData {
        public string id;
        public string imageURL;
        public string redirectURL;
    }

    private List<PromoData> data = new List<PromoData>();

    void Start() {
        Instance = this;
        m_promotion = transform.Find("Canvas").gameObject;
        m_promotion.SetActive(false);
        m_image = transform.Find("Canvas/Image").GetComponent<Image>();

        DontDestroyOnLoad(this);
        StartCoroutine(Initialize());
    }

    private IEnumerator Initialize() {
        Debug.Log("CrossPromotion Initialize");

        // Downloads only while the list is empty; on later calls it goes straight to choosing an
        // entry.
        if (data.Count <= 0) {
            string configURL = IOSConfigURL;
            configURL = AndroidConfigURL;

            WWW www = new WWW(configURL);
            yield return www;

            if (www.error == null) {
                // Each non-blank line that does not start with "#" is one entry, with its fields
                // split on commas.
                string[] dataLines = www.text.Split(new char[] { '\n' });
                int ctr = 0;
                while (ctr < dataLines.Length) {
                    Debug.Log(dataLines[ctr]);

                    if (dataLines[ctr].Trim() != string.Empty && !dataLines[ctr].StartsWith("#")) {
                        // A line must have at least three comma-separated fields; a shorter one
                        // throws and ends this coroutine before PreCachePromo runs.
                        string[] dataItems = dataLines[ctr].Split(new char[] { ',' });

                        PromoData pd = new PromoData();
                        pd.id = dataItems[0];
                        pd.imageURL = dataItems[1];
                        pd.redirectURL = dataItems[2];

                        data.Add(pd);
                    }
                    ctr++;
                }
            }
        }

        // Also runs when the download failed; with an empty list the sprite simply stays null.
        PreCachePromo();
    }

    private void PreCachePromo() {
        m_image.sprite = null;

        if (data.Count > 0) {
            // Uses the static PromoIndex, wrapped to the length of the list.
            m_index = PromoIndex % data.Count;
            m_redirectURL = data[m_index].redirectURL;

            // The image is fetched only when its address differs from the one last requested.
            if (m_imageURL != data[m_index].imageURL) {
                m_imageURL = data[m_index].imageURL;
                StartCoroutine(LoadImage(data[m_index].imageURL));
            }
        }
    }

    public void ShowPromotion() {
        // A null sprite means the image is not ready yet. Then the address is cleared and the list
        // reloaded, so PreCachePromo requests the image again.
        if (m_image.sprite != null) {
            m_promotion.SetActive(true);

            GameObject go = GameObject.Find("UIManager");
            if(go!=null)
            {
                ezgui_manager = go.GetComponent<UIManager>();
                if(ezgui_manager!=null)
                    ezgui_manager.blockInput = true;
            }
        } else {
            Debug.Log("Image Not cached");

            StopCoroutine("Initialize");
            StopCoroutine("LoadImage");
            m_imageURL = string.Empty;
            StartCoroutine(Initialize());
        }
    }

    private IEnumerator LoadImage(string url) {
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null) {
            Debug.Log("Promo Image Loaded");
            // Builds a sprite that covers the whole texture with a centred pivot; on error the
            // sprite stays null and the next ShowPromotion tries again.
            m_image.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
        }
    }

    public void OpenURL() {
        if (m_redirectURL != string.Empty)
            Application.OpenURL(m_redirectURL);

        m_promotion.SetActive(false);
        // ezgui_manager is set only in ShowPromotion, hence the null check when the promotion was
        // never shown.
        if(ezgui_manager!=null)
            ezgui_manager.blockInput = false;
    }

    public void ClosePromo() {
        m_promotion.SetActive(false);
        if(ezgui_manager!=null)
            ezgui_manager.blockInput = false;
    }
}
