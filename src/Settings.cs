/// <summary>
/// Constants of the game's camera.
/// </summary>
public class Settings
{
	/// <summary>
	/// Half the screen's width in world units: an orthographic camera of size 5 on a 9:16 portrait
	/// screen.
	/// </summary>
	public const float screenHalfUnityWidth = 2.8125f;
}
