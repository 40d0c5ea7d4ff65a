using System.IO;
using ProtoBuf;
using UNetPkg;
using UnityEngine;

/// <summary>
/// Base of the game's HTTP messages: a NetMessageBase whose channel is the game server's address and
/// whose protocol code is its MsgType. Its content is a protobuf request; HttpNetManager sends it and
/// hands the answer back to AnalyzeContent.
/// </summary>
public abstract class HttpManager : NetMessageBase
{
	private object mRequest;

	private bool mWaitResponse;

	private string mDeviceId;

	public bool WaitResponse
	{
		get { return mWaitResponse; }
	}

	// The player who sends the message.
	public string DeviceId
	{
		get { return mDeviceId; }
	}

	public void InitMessage(MsgType type)
	{
		Init(GameDefine.SERVER_URL, (int)type, OnResult, OnErr);
	}

	/// <summary>
	/// Builds the request from args and queues it; the gets wait for their answer, the posts do not.
	/// </summary>
	public void SendMessageObjects(bool waitResponse, params object[] args)
	{
		mWaitResponse = waitResponse;
		mRequest = BuildRequest(args);
		mDeviceId = SystemInfo.deviceUniqueIdentifier;
		HttpNetManager.Instance.Send(this);
	}

	// By default the first arg is the request itself.
	protected virtual object BuildRequest(object[] args)
	{
		return args[0];
	}

	public override void AddContent(ByteStreamWriter writer)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			Serializer.NonGeneric.Serialize(stream, mRequest);
			writer.WriteBytes(stream.ToArray());
		}
	}

	public override byte[] GetSendData()
	{
		using (ByteStreamWriter writer = new ByteStreamWriter())
		{
			AddContent(writer);
			return writer.GetBuffer();
		}
	}

	private void OnResult(byte[] data)
	{
		using (ByteStreamReader reader = new ByteStreamReader(data))
		{
			AnalyzeContent(reader);
		}
	}

	private void OnErr(NetMessageBase nm)
	{
		Debug.LogError("HttpMessage " + (MsgType)ProtocolCode + " failed:" + State);
	}
}
