/*
 * Holds a bundle name, product id and gold amount, set once by the constructor and exposed only
 * through getters, so an instance never changes after creation.
 */
using UnityEngine;
public class GoldData
{
	string m_sBundleName;
	string m_sProductID;
	 int m_iGoldValue;

	 public GoldData(string name, string productID, int goldValue)
	 {
		m_sBundleName = name;
		m_sProductID = productID;
		m_iGoldValue = goldValue;
	}

    public string BundleName
	 {
        get
        {
            return m_sBundleName;
        }
    }
	

	public string ProductID
	 {
        get
        {
            return m_sProductID;
        }
    }

    public int GoldValue
	 {
        get
        {
            return m_iGoldValue;
        }
    }
}
