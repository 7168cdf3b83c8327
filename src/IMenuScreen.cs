public interface IMenuScreen
{
	// Called by GameController when the back key is pressed on this screen.
	void GoToBackScreen();
}
