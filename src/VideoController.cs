/*
 * Keeps a global count of playing animations and sets Application.targetFrameRate from it. It uses
 * the platform default (-1) while any animation counts, and otherwise 10 or 80 depending on the
 * chosen default.
 */
using UnityEngine;

public class VideoController : MonoBehaviour
{
	public static int animationsPlayed;

	private static int LOW_FPS_RATE = 10;
	private static int HIGH_FPS_RATE = 80;

	private static bool defaultSpeedIsLow = true;

	public static void AddAnimationToList()
	{
		animationsPlayed++;
		SetFrameRate();
	}
	
	public static void RemoveAnimationFromList()
	{
		animationsPlayed--;
		SetFrameRate ();
	}

	public static void SetLowFps()
	{
		// Only sets the flag, which takes effect at the next SetFrameRate call.
		defaultSpeedIsLow = true;
	}

	public static void SetHighFps()
	{
		defaultSpeedIsLow = false;
	}
	
	public static void SetFrameRate()
	{
		if (animationsPlayed == 0) 
		{
			if (defaultSpeedIsLow)
			{
				Application.targetFrameRate = LOW_FPS_RATE;
			}
			else
			{
				Application.targetFrameRate = HIGH_FPS_RATE;
			}
		} 
		else 
		{
			Application.targetFrameRate = -1;
		}
	}
}
