using UnityEngine;

/// <summary>
/// A character on the beat track; AICommpnent drives it through its parent reference.
/// </summary>
public class Actor : MonoBehaviour
{
	public EnumActorState mState;

	public void SetState(EnumActorState state)
	{
		mState = state;
		Debug.Log(name + " state:" + state);
	}
}
