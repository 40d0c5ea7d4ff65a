using UnityEngine;

/// <summary>
/// A monster actor: its skills change the beat it attacks on.
/// </summary>
public class Monster : Actor
{
	public int BeatType;
}
