/// <summary>
/// Where the game is: the intro, the menus, or flying a level (controls only act while PLAYING).
/// </summary>
public enum eGameState
{
	INTRO,
	MENU,
	PLAYING
}
