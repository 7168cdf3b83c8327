using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lazy singleton over the billing store. Init connects and asks for the gold shop's products; once the store
/// answers, the shop puts the prices on its cards. A paid purchase credits its bundle through the shop, or opens the
/// golden gift box for the bundle of gold value 0.
/// </summary>
public class AndroidInAppManager
{
	private static AndroidInAppManager m_instance;
	private bool m_bIsInited = false;

	private AndroidInAppManager()
	{}

	public static AndroidInAppManager Instance
	{
		get
		{
			if(m_instance == null)
			{
				m_instance = new AndroidInAppManager();
			}

			return m_instance;
		}
	}

	public bool isInited
	{
		get { return m_bIsInited; }
	}

	private GameController GameControllerObj
	{
		get { return GameObject.Find("UI").GetComponent<GameController>(); }
	}

	public void Init()
	{
		List<string> productIDs = GameControllerObj.GoldShopObj.GoldDataList.ConvertAll(data => data.ProductID);
		BillingStore.Connect(productIDs, OnStoreConnected);
	}

	private void OnStoreConnected(bool success)
	{
		m_bIsInited = success;
		// Also hides the "Connecting to Store" popup.
		GameControllerObj.GoldShopObj.SetGoldBundlePrice();
	}

	public string GetProductPrice(string productID)
	{
		return BillingStore.GetPrice(productID);
	}

	public void purchase(string productID)
	{
		BillingStore.Purchase(productID, (bool paid) => OnPurchased(productID, paid));
	}

	private void OnPurchased(string productID, bool paid)
	{
		// The "Processing...." popup closes whether or not the purchase was paid.
		GenericPopup.HidePopup();
		if(!paid)
		{
			return;
		}

		GameController gameController = GameControllerObj;
		if(gameController.GoldShopObj.GoldDataList.Find(data => data.ProductID == productID).GoldValue == 0)
		{
			gameController.GoldenGiftBoxObj.CalculateAndGiveCoins();
			Globals.eGameState = eGameState.GoldenGiftScreen;
			gameController.EnableGameState();
		}
		else
		{
			gameController.GoldShopObj.BuyGoldBundle();
		}
	}
}
