// Stand-in for the FMOD audio engine's player: plays nothing and shows the event path it is asked to play.
using System;

public class FMODAudioPlayer
{
	private static FMODAudioPlayer sInstance = new FMODAudioPlayer();

	public static FMODAudioPlayer SharedInstance()
	{
		return sInstance;
	}

	public void PlaySoundEffect(string eventPath)
	{
		Console.WriteLine("[FMOD] PlaySoundEffect(" + eventPath + ")");
	}
}
