/*
 * Wraps one blocking IPv4 TCP connection. Connect resolves a host:port string and sets timeouts,
 * Send writes a whole buffer, and Receive collects everything until the peer closes. Only a
 * successful Connect clears mInvalued and Close sets it again; Send and Receive refuse to run
 * while it is set.
 */
using UnityEngine;
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace UNetPkg
{
	sealed class SocketClient:IUNetClient, IUNetLog
	{
		private Socket mSocket;

		private byte[] recBuff;

		static private int REC_BUFF_LEN=1024;

		private bool mInvalued;

		public SocketClient() {
			mInvalued=true;
			mSocket=null;
		}

		public bool IsConnected {
			get {
				return !mInvalued;
			}
		}

		public bool Connect(string address, int sendtimeout, int receivetimeout) {
			if(!mInvalued) {
				return true;
			}

			if(mSocket!=null) {
				if(mSocket.Connected) {
					Close();
				}else{
					mSocket.Close();
				}
				mSocket=null;
			}

			string host=string.Empty;
			int port=-1;

			// 格式如: host:port
			// 将上面链接拆分为 host 和 port 两个部分
			int index=address.IndexOf(':');
			if(index!=-1) {
				host=address.Substring(0,index);
				port=int.Parse(address.Substring(index+1));
			}else{
				host=address;
				port=80;
			}

			mSocket=new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			// host为IP格式时直接使用，否则通过域名解析获得IP地址
			IPEndPoint ep;
			IPAddress ipadd;
			if(IPAddress.TryParse(host,out ipadd)) {
				ep=new IPEndPoint(ipadd,port);
			}else{
				IPHostEntry ipinfo=Dns.GetHostEntry(host);
				// Only the first address returned by DNS is tried.
				ep=new IPEndPoint(ipinfo.AddressList[0], port);
			}

			try {
				// 连接socket
				mSocket.Connect(ep);

				// 设定发送、接收超时
				mSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, sendtimeout*1000);
				mSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, receivetimeout*1000);

				// 准备接收空间
				recBuff=new byte[REC_BUFF_LEN];

				mInvalued=false;
			}catch {
				Warning("Socket can't Connect Adress:"+address+", Plz retry.");
				Close();
				return false;
			}
			return true;
		}

		public bool Send(byte[] msg) {
			if(mInvalued) {
				Warning("Socket is invalued, Plz use Connect function first.");
				return false;
			}

			if(msg==null || msg.Length==0) {
				Warning("Send message is empty.");
				return false;
			}

			try {
                // Writes the whole outgoing message to the Unity log as UTF-8 text before sending
                // it.
                Debug.Log(Encoding.UTF8.GetString(msg));
				mSocket.Send(msg);
				return true;
			}catch(Exception e) {
				Error(""+e);
				return false;
			}
		}

		public bool Receive(ref byte[] data) {
			if(mInvalued) {
				Warning("Socket is invalued, Plz use Connect function first.");
				data=null;
				return false;
			}

			ByteStreamWriter writer=new ByteStreamWriter();

			int dataLength=0;
			try{
				// Reads 1024-byte chunks until Receive returns 0, which happens when the peer
				// closes. A receive timeout throws and is reported as a failure, with data set to
				// null.
				while(true) {
					int bytes=mSocket.Receive(recBuff,REC_BUFF_LEN, SocketFlags.None);
					Thread.Sleep(5);
					if(bytes>0) {
						dataLength+=bytes;
						byte[] chunk=new byte[bytes];
						Array.Copy(recBuff, 0, chunk, 0, bytes);
						writer.WriteBytes(chunk);
					}else{
						break;
					}
				}

				byte[] tmp=writer.GetBuffer();

				data=new byte[dataLength];
				Array.Copy(tmp, 0, data, 0, dataLength);

				return true;
			}catch(Exception e) {
				Error(""+e);
				data=null;
				return false;
			}finally{
				writer.Dispose();
			}

		}

		/// <summary>
		/// Shutdown and Close run on any socket, connected or not, and Shutdown's exceptions are
		/// ignored. The fields are reset even when there is no socket.
		/// </summary>
		public void Close() {
			if(mSocket!=null) {
				try{
					mSocket.Shutdown(SocketShutdown.Both);
				}catch{
				}
				mSocket.Close();
			}

			mSocket=null;
			recBuff=null;

			mInvalued=true;
		}

		public void Log(string logStr){
			UNetUtility.Log("Socket Log : \n"+logStr);
		}
		
		public void Warning(string warningStr){
			UNetUtility.LogWarning("Socket Warning : \n"+warningStr);
		}
		
		public void Error(string errorStr){
			UNetUtility.LogError("Socket Err : \n"+errorStr);
		}
	}

}
