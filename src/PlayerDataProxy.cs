using UnityEngine;

/// <summary>
/// The player's session data: how the next level is entered.
/// </summary>
public class PlayerDataProxy
{
	public ENTER_TYPE mEnterType;

	public void SetEnterType(ENTER_TYPE type)
	{
		mEnterType = type;
		Debug.Log("EnterType:" + type);
	}
}
