/*
 * Holds app-wide static flags and scores, which keep their values across scene loads.
 */
using UnityEngine;

public class MxGlobalVar
{
	public static float platformLimit = 683f;
	public static float aspectRatio = 1.778f;
	public static bool isFlying = false;
	public static bool isProtected = false;
	public static bool isPause = false;
	
	public static float currentScore = 0.0f;
	public static float behindScore = 0.0f;
	public static int highScore = 0;
	public static int totalPlatform = 0;
	
	/// <summary>
	/// The main menu sets this so that its audio clips are loaded only once.
	/// </summary>
	public static bool isSoundLoad = false;
}
