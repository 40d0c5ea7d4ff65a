/*
 * Messages pass through two queues, each guarded by its own lock. Send puts a message on the send
 * queue from any thread. SendNext runs on the NetThread, takes one message, sends it on a new
 * HttpClient and, for a get, stores the answer, then puts the message on the result queue. Update
 * runs on the main thread and drains the result queue, giving errors and completed gets to the
 * message.
 */
using System.Collections.Generic;
using UNetPkg;
using UnityEngine;

/// <summary>
/// Sends the game's HTTP messages one at a time on a NetThread, each on a connection of its own, and
/// hands their results back on the main thread in Update.
/// </summary>
public class HttpNetManager : SingletonMonoBehaviour<HttpNetManager>
{
	public const int SEND_TIMEOUT = 5;

	public const int RECEIVE_TIMEOUT = 5;

	private NetThread mThread;

	private Queue<HttpManager> mSendQueue = new Queue<HttpManager>();

	private Queue<HttpManager> mResultQueue = new Queue<HttpManager>();

	protected override void Awake()
	{
		base.Awake();
		mThread = new NetThread();
		mThread.Start(SendNext);
	}

	/// <summary>
	/// Returns a message already bound to the server address and to the code of type; the caller
	/// then sends it with SendMessageObjects.
	/// </summary>
	public T GetHttpMessage<T>(MsgType type) where T : HttpManager, new()
	{
		T message = new T();
		message.InitMessage(type);
		return message;
	}

	public void Send(HttpManager message)
	{
		lock (mSendQueue)
		{
			mSendQueue.Enqueue(message);
		}
	}

	// Runs on the net thread; true when there was nothing to send.
	private bool SendNext()
	{
		HttpManager message;
		// The lock covers only the dequeue, so Send is not held up during the network exchange.
		lock (mSendQueue)
		{
			if (mSendQueue.Count == 0)
			{
				return true;
			}
			message = mSendQueue.Dequeue();
		}
		HttpClient client = new HttpClient(true);
		if (!client.Connect(message.Channel, SEND_TIMEOUT, RECEIVE_TIMEOUT))
		{
			// A failed connect skips the send, but the message still reaches the result queue, so
			// Update reports the error.
			message.State = NetMessageState.ConnErr;
		}
		else
		{
			// The code and the device id travel as headers, not in the protobuf body.
			client.AddHeader("Code", message.ProtocolCode.ToString());
			client.AddHeader("Device", message.DeviceId);
			byte[] data = null;
			if (!client.Send(message.GetSendData()))
			{
				message.State = NetMessageState.SendErr;
			}
			else if (!message.WaitResponse)
			{
				// A post does not wait for an answer, so once sent it is Complete, and Update
				// calls neither handler for it.
				message.State = NetMessageState.Complete;
			}
			else if (client.Receive(ref data))
			{
				message.State = NetMessageState.ProcessServerData;
				// The answer is stored here on the net thread and is handed to the message's
				// result handling later, on the main thread.
				message.SaveServerData(data);
				message.State = NetMessageState.Complete;
			}
			else
			{
				message.State = NetMessageState.RecvErr;
			}
			client.Close();
		}
		lock (mResultQueue)
		{
			mResultQueue.Enqueue(message);
		}
		return false;
	}

	void Update()
	{
		// Drains every queued result each frame and returns once the queue is empty; the lock is
		// released before each handler runs.
		while (true)
		{
			HttpManager message;
			lock (mResultQueue)
			{
				if (mResultQueue.Count == 0)
				{
					return;
				}
				message = mResultQueue.Dequeue();
			}
			if (message.State != NetMessageState.Complete)
			{
				message.ProcessErr();
			}
			else if (message.WaitResponse)
			{
				message.ProcessResult();
			}
		}
	}

	protected override void OnDestroy()
	{
		mThread.Stop(null);
	}
}
