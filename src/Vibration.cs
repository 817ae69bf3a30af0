/// <summary>
/// Whether the game may vibrate the device (the options' Vibration setting).
/// </summary>
public static class Vibration
{
	public static bool enabled = true;
}
