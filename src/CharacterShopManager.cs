/*
 * A lazily created singleton loads the character catalogue from the data/character text resource
 * and tracks which characters are owned. Ownership is kept as one PlayerPrefs string per character
 * name and read back at load. Buying writes that key and adds the name to the in-memory owned
 * list. Lookups by name or by index serve the selection screen and the friend markers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class CharacterShopManager 
{
    /// <summary>
    /// Prefix for the per-character PlayerPrefs key; a non-empty value under it means the character
    /// is owned.
    /// </summary>
    private const string KeyCharacterPurchased = "CharacterPurchased_";
    
    private static CharacterShopManager m_instance;

    private List<CharacterData> m_characterList;
    private List<string> m_ownedCharacterList;

    private CharacterShopManager()
    {
        ReadCharacterData();
    }

    public static CharacterShopManager Instance
    {
        get
        {
            // The first access parses the resource, so the loading cost falls on whichever caller
            // touches Instance first.
            if (m_instance == null)
            {
                m_instance = new CharacterShopManager();
            }
            return m_instance;
        }
    }
    public List<CharacterData> CharacterList { get { return m_characterList; } }
    public List<string> OwnedCharacterList { get { return m_ownedCharacterList; } }   

    private void ReadCharacterData()
    {
        m_characterList = new List<CharacterData>();
        m_ownedCharacterList = new List<string>();

        TextAsset t = Resources.Load("data/character") as TextAsset;
        string[] characterArr = t.text.Split('\n');

        foreach (var item in characterArr)
        {
            // Skips empty lines and any line that contains # anywhere.
            if (item.Contains("#") || string.IsNullOrEmpty(item))
                continue;
            
            // Each row is name,nickname,price. For example, "a, b, 300" gives name a, nickname b
            // and price 300 after trimming. A row with fewer than three fields, or with a price
            // that is not a number, throws.
            string[] valuesArray = item.Split(',');
            string charName = valuesArray[0].Trim();
            string charNickName = valuesArray[1].Trim();
            int charValue = int.Parse(valuesArray[2].Trim());

            CharacterData newCharacter = new CharacterData(charName, charNickName, charValue);
            m_characterList.Add(newCharacter);

            if(!String.IsNullOrEmpty(PlayerPrefs.GetString(KeyCharacterPurchased+charName)))
            {
                m_ownedCharacterList.Add(charName);
            }
        }
        
        // Makes the currently selected character count as owned on every load, writing its key
        // again.
        BuyCharacter(Globals.SelectedCharacter);
    }

    /// <summary>
    /// Stops at the first unowned character in file order that costs at most the given coins. If
    /// none qualifies, or everything is owned, the flag ends up false and the name is left
    /// unchanged.
    /// </summary>
    public void HaveEnoughCoinToBuyCharacter(int coins)
    {
        CanPlayerBuyCharacter = false;
        for (int i = 0; i < m_characterList.Count; i++)
        {
            if (!m_ownedCharacterList.Contains(m_characterList[i].CharacterName))
            {
                if (m_characterList[i].CharacterGoldValue <= coins)
                {   
                    CanBuyCharacterName = m_characterList[i].CharacterName;
                    CanPlayerBuyCharacter = true;
                    break;
                }
            }
        }
    }
    public string CanBuyCharacterName { get; set; }
    public bool CanPlayerBuyCharacter { get; set; }    

    public int GetCharacterPrice(string characterName)
    {
        // The name must be in the catalogue; otherwise FindIndex returns -1 and the list indexer
        // throws.
        int index = m_characterList.FindIndex(a => a.CharacterName == characterName);
        return m_characterList[index].CharacterGoldValue;
    }

    public string GetCharacterNickName(string characterName)
    {
        int index = m_characterList.FindIndex(a => a.CharacterName == characterName);
        return m_characterList[index].CharacterNickName;
    }

    public string GetCharacterName(int index)
    {
        return m_characterList[index].CharacterName;
    }
    /// <summary>
    /// Stores the name as the value under its own key, then updates the in-memory list; no coins
    /// are deducted here.
    /// </summary>
    public void BuyCharacter(string characterName)
    {
        PlayerPrefs.SetString(KeyCharacterPurchased + characterName, characterName);
        m_ownedCharacterList.Add(characterName);
    }
}
