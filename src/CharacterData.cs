/// <summary>
/// Holds one character row: its name, which is the key for price lookups and ownership, the
/// nickname shown on screen, and its gold price, all fixed at construction.
/// </summary>
public class CharacterData 
{
	private string m_sCharacterName;
	private string m_sCharacterNickName;
	private int m_iCharacterGoldValue;
	
	public CharacterData(string name, string nickname, int goldValue)
	{
		m_sCharacterName = name;
		m_sCharacterNickName = nickname;
		m_iCharacterGoldValue = goldValue;
	}
	
	public string CharacterName
	{ get {	return m_sCharacterName; } }

	public string CharacterNickName
	{ get { return m_sCharacterNickName; } }

	public int CharacterGoldValue
	{ get {	return m_iCharacterGoldValue; } }	
}
