/*
 * Static event hub; listeners subscribe to GameOver or GameFailed, and each Trigger method invokes
 * them only if attached.
 */
using UnityEngine;

public class GameEventMng {

	public delegate void gameEvent();

	public static event gameEvent GameOver;

	public static event gameEvent GameFailed;

	public static void TriggerGameOver()
	{
		if(GameOver != null)
		{
			GameOver();
		}
	}
	public static void TriggerGameFailed()
	{
		if(GameFailed != null)
		{
			GameFailed();
		}
	}
}
