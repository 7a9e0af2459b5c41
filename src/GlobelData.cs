/// <summary>
/// Static fields survive scene loads but reset when the app restarts.
/// </summary>
public static class GlobelData
{
	/// <summary>
	/// The is first use candy pocket.
	/// </summary>
	public static bool isFirstUseCandyPocket = true;

	/// <summary>
	/// The can play music.
	/// </summary>
	public static bool canPlayMusic = true;

	/// <summary>
	/// The level in game.
	/// </summary>
	public static int levelInGame = 1;

	/// <summary>
	/// The score in in game.
	/// </summary>
	public static int scoreInGame = 60;
}
