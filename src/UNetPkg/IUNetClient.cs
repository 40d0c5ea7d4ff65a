namespace UNetPkg
{
	/// <summary>
	/// A connection that carries the game's messages: connect, send, receive the answer, close.
	/// </summary>
	public interface IUNetClient
	{
		bool IsConnected { get; }
		bool Connect(string address, int sendtimeout, int receivetimeout);
		bool Send(byte[] msg);
		bool Receive(ref byte[] data);
		void Close();
	}
}
