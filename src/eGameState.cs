/// <summary>
/// Fourteen game states, numbered from 0 for Menu to 13 for TimerCountDown.
/// </summary>
public enum eGameState
{
	Menu,
	CharacterSelection,
	GamePlay,
	Pause,
	Replay,
	GoldShop,
	Credits,
	Settings,
	Leaderboard,
	ScreenShot,
	GiftScreen,
	GoldenGiftScreen,
	PhotoShare,
	TimerCountDown
}
