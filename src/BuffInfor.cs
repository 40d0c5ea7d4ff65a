using UNetPkg;

/// <summary>
/// A timed buff held by AICommpnent, made from its template. An effect value other than 0, as the
/// server sends it, takes the place of the template's value.
/// </summary>
public class BuffInfor
{
	public int mBuffId;
	public float mBuffTime;
	public Buffer_Type mBuffType;
	public float mBuffValue;

	public BuffInfor(BuffTemplate temp, float buffeffect)
	{
		Reset(temp, buffeffect);
	}

	public void Reset(BuffTemplate temp, float buffeffect)
	{
		mBuffId = temp.Id;
		mBuffType = (Buffer_Type)temp.Type;
		mBuffTime = temp.Duration;
		mBuffValue = buffeffect != 0 ? buffeffect : temp.Value;
	}
}
