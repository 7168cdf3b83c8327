/*
 * Runs the gold store menu: it loads gold bundles from a text resource, binds each bundle to a
 * store card by position, shows store prices, starts purchases, and grants one-time coin rewards
 * for the FB like and Twitter follow buttons. Awake wires everything and leaves the screen
 * inactive, Start defers filling the cards, and OnEnable starts store setup when online.
 * SetGoldBundlePrice, which is public, fills in the prices and closes the waiting popup that
 * OnEnable opened. A purchase takes two calls: BuyGoldDelegate remembers the chosen bundle in
 * m_GoldBundleToBuy and asks the store to buy it, and BuyGoldBundle, when called, credits that
 * bundle's gold and clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GoldShopScreen : MonoBehaviour, IMenuScreen
{
    #region 7 April Changes

    /// <summary>
    /// Bundles in file order, without comment and blank lines; entry i backs the card at
    /// goldCardList[i], so the file order must match the order of the children under CC/store.
    /// </summary>
    List<GoldData> goldDataList;

    public List<GoldData> GoldDataList { get { return goldDataList; } }

    // to set the iap info on the gold bundle....
    public void SetGoldBundlePrice()
    {
        // Cards and bundles are paired by the same index, so goldDataList needs at least as many
        // entries as there are cards.
        for (int i = 0; i < goldCardList.Count; i++)
        {
            SpriteText text = goldCardList[i].transform.Find("buy_button/price_text").GetComponent<SpriteText>();

            string strProductPrice = AndroidInAppManager.Instance.GetProductPrice(goldDataList[i].ProductID);
            // Only a non-empty price string replaces the card's text, so a product with no price
            // keeps whatever the card already shows.
            if (!string.IsNullOrEmpty(strProductPrice))
            {
                text.Text = strProductPrice;
            }
        }

        // hidding the popup here....
        GenericPopup.HidePopup();
    }

    // will be called when user has proceded for purchase....
    void BuyGoldDelegate(IUIObject obj)
    {
        // The ID comes from the clicked button's CoinsProductID component, which SetGoldData
        // filled from this same list, so the Find below matches that card's own bundle.
        string productID = obj.gameObject.GetComponent<CoinsProductID>().ProductID;
        // Kept in a field because the purchase completes outside this method; BuyGoldBundle reads
        // it to know how much gold to credit.
        m_GoldBundleToBuy = goldDataList.Find((a) => a.ProductID == productID);
        AudioManager.Play("buttonclick");

        // check for internet connection ....
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
        Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            // connecing to store....
            GenericPopup.ShowPopup("Processing....",
            "Please Wait.", string.Empty, string.Empty, GenericPopup.PopupType.None, (string status) =>
            {
            }, false);

            // now ready to purchase.....
            AndroidInAppManager.Instance.purchase(m_GoldBundleToBuy.ProductID);
        }
        else
        {
            GenericPopup.ShowPopup("No Internet",
           "Please connect To Internet", string.Empty, "OK", GenericPopup.PopupType.Confirm, (string status) =>
           {
               AudioManager.Play("buttonclick");
           }, false);
        }
    }

    /// <summary>
    /// Rebuilds goldDataList from the text resource data/goldshop, one bundle per line with name,
    /// product ID and gold amount separated by commas; a line such as name,id,500 yields a GoldData
    /// whose GoldValue is 500.
    /// </summary>
    void ReadDataFromFile()
    {
        goldDataList = new List<GoldData>();

        // Read Data from the file....
        TextAsset ta = (TextAsset)Resources.Load("data/goldshop");
        string stringData = ta.text;
        string[] lines = stringData.Split('\n');

        foreach (string line in lines)
        {
            // A line containing # anywhere is skipped, not only one starting with it, so no bundle
            // name or ID can contain #.
            if (line.Contains("#") || string.IsNullOrEmpty(line))
            {
                continue;
            }


            // Trimming each field also drops a trailing carriage return left by splitting on \n
            // alone; a non-numeric third field makes int.Parse throw and ends the load.
            string[] Data_Array = line.Split(',');

            GoldData goldData = new GoldData(Data_Array[0].Trim(), // 0 index bundle name
                                              Data_Array[1].Trim(),// 1 index product ID....
                                              int.Parse(Data_Array[2].Trim()));// 2 gold want to given away....

            goldDataList.Add(goldData);
        }
    }

    /// <summary>
    /// Writes each bundle's product ID onto its card's buy button so BuyGoldDelegate can look it up
    /// later, and shows the gold amount after the gold symbol; a bundle with GoldValue 0 leaves the
    /// card's total_coins text as it is.
    /// </summary>
    void SetGoldData()
    {
        for (int i = 0; i < goldCardList.Count; i++)
        {
            goldCardList[i].transform.Find("buy_button").GetComponent<CoinsProductID>().ProductID = goldDataList[i].ProductID;
            if (goldDataList[i].GoldValue != 0)
            {
                SpriteText totalGoldText = goldCardList[i].transform.Find("total_coins").GetComponent<SpriteText>();
                totalGoldText.Text = Globals.GoldSymbol + goldDataList[i].GoldValue;
            }
        }
    }
    #endregion

    /// <summary>
    /// Coins paid once for the FB like and once for the Twitter follow; GetSocialStatus also shows
    /// these amounts on the two buttons.
    /// </summary>
    private const int m_iFbLikeCoinsToGiven = 20;
    private const int m_iTwitterFollowCoinsToGiven = 20;
    private const string m_strFBPage = "https://facebook.example/pages/studio-page";
    private const string m_strTwitterPage = "https://twitter.example/studio";
    /// <summary>
    /// PlayerPrefs keys that hold 1 once the matching reward has been paid; a key that was never
    /// written reads as 0.
    /// </summary>
    private const string KEY_FBLIKE = "FBLike";
    private const string KEY_TWITTERFOLLOW = "TwitterFollow";

    /// <summary>
    /// Rebuilt in Awake from the children of CC/store in hierarchy order, replacing any list
    /// assigned in the Inspector.
    /// </summary>
    public List<GameObject> goldCardList;

    private UIButton m_backButton;
    private UIButton m_fbLikeButton;
    private UIButton m_twitterFollowButton;

    private SpriteText m_fbLikeCoins;
    private SpriteText m_twitterFollowCoins;

    /// <summary>
    /// Loaded by GetSocialStatus and set true on the first online press, so each reward is paid
    /// only once while its PlayerPrefs key stays set.
    /// </summary>
    private bool m_bIsFBLiked = false;
    private bool m_bIsTwitterFollowed = false;

    // to keep track of selected Gold Bundle in the in storage for buying.....
    private GoldData m_GoldBundleToBuy = null;

    private GameController m_gameController;


    #region IMenuScreen Members

    /// <summary>
    /// GetAllHandler runs first so the GameController and social labels are cached, and the data is
    /// read before the cards are wired. Deactivating at the end means the screen starts hidden and
    /// OnEnable runs again each time it is shown.
    /// </summary>
    void Awake()
    {
        GetAllHandler();

        #region 7 April Changes
        ReadDataFromFile();

        goldCardList = new List<GameObject>();
        Transform goldCardInventory = transform.Find("CC/store");
        // Iterating a Transform yields its direct children in hierarchy order, and that order
        // fixes which bundle each card gets.
        foreach (Transform goldCardListItem in goldCardInventory)
        {
            goldCardList.Add(goldCardListItem.gameObject);
        }

		for (int i = 0; i < goldCardList.Count; i++)
		{
			goldCardList[i].transform.Find("buy_button").GetComponent<UIButton>().
				SetValueChangedDelegate(BuyGoldDelegate);
		}

        #endregion

        gameObject.SetActive(false);
    }

    void Start()
    {
        // trigrred delay cause InApp utility object gets created after start.... so need to delay it....
        Invoke("SetGoldData", 0);
    }

    #endregion

    /// <summary>
    /// Back-key path for IMenuScreen; it behaves exactly like pressing the back button.
    /// </summary>
    public void GoToBackScreen()
    {
        BackButtonDelegate(m_backButton);
    }

    /// <summary>
    /// Looks up the back, like and follow buttons and their coin labels by fixed child paths,
    /// applies the saved social state, then wires the delegates and caches the GameController on
    /// the UI object. A missing path makes GetComponent run on null and throw.
    /// </summary>
    public void GetAllHandler()
    {
        m_backButton = transform.Find("BL/back_button_bg").GetComponent<UIButton>();
        m_fbLikeButton = transform.Find("CC/social/store_panel/fb_like").GetComponent<UIButton>();
        m_twitterFollowButton = transform.Find("CC/social/store_panel/twitter_follow").GetComponent<UIButton>();

        m_fbLikeCoins = transform.Find("CC/social/store_panel/fb_like/total_coins").GetComponent<SpriteText>();
        m_twitterFollowCoins = transform.Find("CC/social/store_panel/twitter_follow/total_coins").GetComponent<SpriteText>();

        GetSocialStatus();

        m_backButton.SetValueChangedDelegate(BackButtonDelegate);
        m_fbLikeButton.SetValueChangedDelegate(FBLikeButtonDelegate);
        m_twitterFollowButton.SetValueChangedDelegate(TwitterFollowButtonDelegate);

        m_gameController = GameObject.Find("UI").GetComponent<GameController>();
    }

    void GetSocialStatus()
    {
        // Convert.ToBoolean turns 0 into false and any other stored int into true.
        m_bIsFBLiked = Convert.ToBoolean(PlayerPrefs.GetInt(KEY_FBLIKE, 0));
        m_bIsTwitterFollowed = Convert.ToBoolean(PlayerPrefs.GetInt(KEY_TWITTERFOLLOW, 0));

        // A paid reward hides its coin label; an unpaid one shows the gold symbol, a space and 20.
        if (m_bIsFBLiked)
        {
            m_fbLikeCoins.gameObject.SetActive(false);
        }
        else
        {
            m_fbLikeCoins.Text = Globals.GoldSymbol + " " + m_iFbLikeCoinsToGiven;
        }

        if (m_bIsTwitterFollowed)
        {
            m_twitterFollowCoins.gameObject.SetActive(false);
        }
        else
        {
            m_twitterFollowCoins.Text = Globals.GoldSymbol + " " + m_iTwitterFollowCoinsToGiven;
        }
    }

    // to start the query for the iap price.....
    void OnEnable()
    {
        // Store setup starts only when online and not yet initialized; the waiting popup has no
        // buttons and stays up until SetGoldBundlePrice hides it. Offline or already initialized,
        // nothing is shown.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
        Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            if (!AndroidInAppManager.Instance.isInited)
            {
                GenericPopup.ShowPopup("Connecting to Store",
                "Fetching Price", string.Empty, string.Empty, GenericPopup.PopupType.None, (string status) =>
                {
                }, false);


                AndroidInAppManager.Instance.Init();
            }
        }
    }

    /// <summary>
    /// Credits the remembered bundle's gold through GameController and clears it, so a repeated
    /// call without a new selection adds nothing.
    /// </summary>
    public void BuyGoldBundle()
    {
        if (m_GoldBundleToBuy != null)
        {
            m_gameController.ChangeCoinBalance(m_GoldBundleToBuy.GoldValue);
            m_GoldBundleToBuy = null;
        }
    }

    /// <summary>
    /// Goes back to the state stored in Globals.eLastGameState and lets GameController switch
    /// screens.
    /// </summary>
    void BackButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");
        Globals.eGameState = Globals.eLastGameState;
        m_gameController.EnableGameState();
    }

    /// <summary>
    /// Online, opens the page and pays m_iFbLikeCoinsToGiven only if the flag was still false, then
    /// saves the flag and hides the coin label, so later presses just open the page. Offline,
    /// nothing is paid and an OK popup is shown.
    /// </summary>
    void FBLikeButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");

        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
    Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            // Launching the FB page
            Application.OpenURL(m_strFBPage);

            if (!m_bIsFBLiked)
            {
                m_gameController.ChangeCoinBalance(m_iFbLikeCoinsToGiven);
            }
            m_bIsFBLiked = true;
            PlayerPrefs.SetInt(KEY_FBLIKE, Convert.ToInt32(m_bIsFBLiked));
            m_fbLikeCoins.gameObject.SetActive(false);
        }
        else
        {
            GenericPopup.ShowPopup("No Internet",
         "Please connect To Internet", string.Empty, "OK", GenericPopup.PopupType.Confirm, (string status) =>
         {
             AudioManager.Play("buttonclick");
         }, false);
        }

    }

    /// <summary>
    /// Same flow as FBLikeButtonDelegate, using the Twitter page, flag, key and label.
    /// </summary>
    void TwitterFollowButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");

        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
   Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            // Launching the twitter page
            Application.OpenURL(m_strTwitterPage);

            if (!m_bIsTwitterFollowed)
            {
                m_gameController.ChangeCoinBalance(m_iTwitterFollowCoinsToGiven);
            }
            m_bIsTwitterFollowed = true;
            PlayerPrefs.SetInt(KEY_TWITTERFOLLOW, Convert.ToInt32(m_bIsTwitterFollowed));
            m_twitterFollowCoins.gameObject.SetActive(false);
        }
        else
        {
            GenericPopup.ShowPopup("No Internet",
          "Please connect To Internet", string.Empty, "OK", GenericPopup.PopupType.Confirm, (string status) =>
         {
             AudioManager.Play("buttonclick");
         }, false);
        }
    }
}
