using UnityEngine;

/// <summary>
/// The round's input gate: GameLogic turns it off until the balls are placed.
/// </summary>
public static class InputX
{
	public static bool Enabled;

	public static bool GetMouseButtonDown(int button)
	{
		return Enabled && Input.GetMouseButtonDown(button);
	}
}
