using UnityEngine;

/// <summary>
/// The in-game speed button: a press runs the speed command the game handed it.
/// </summary>
public class InGameSpeedItem : MonoBehaviour
{
	GameCommand speedCommand;

	public GameCommand SpeedCommand { set { speedCommand = value; } }

	public void ChangeSpeed()
	{
		if(speedCommand != null) speedCommand.Execute();
	}
}
