/*
 * Sends one HTTP/1.0 request over a SocketClient and returns the response body. Connect splits the
 * URL into the socket's host:port and the request path, then adds the Host header. Send builds the
 * request line, the sorted headers and the body. Receive reads until the server closes, parses the
 * status line and headers, and copies out the body. Each request needs a fresh Connect, because
 * Send asks for Connection: close and Close clears the headers and path.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Text;
using System.Collections;

namespace UNetPkg
{

	sealed class HttpClient:IUNetClient, IUNetLog
	{
		private SocketClient mSC;

		private SortedList mHeader;

		private SortedList mRecHeader;

		private string mContext;

		private bool isPost;

		private byte[] mContent;

		static readonly string URL_HTTP_TAG="http://";

		static readonly char[] URL_RESP_SPLIT_SPACE=new char[]{ ' ' };

		public delegate void PROCESS_STATE_CODE(int code,string info);

		/// <summary>
		/// Every HttpClient shares this, so the last registered processor receives all non-200
		/// status codes.
		/// </summary>
		static private PROCESS_STATE_CODE sProcessStateCode=null;

		public HttpClient():this(false){
		}

		public HttpClient(bool ispost) {
			mSC=new SocketClient();

			mHeader=new SortedList();

			mRecHeader=new SortedList();

			mContext=string.Empty;

			isPost=ispost;

			mContent=null;

			mInvalued=true;
		}

		private bool mInvalued=true;

		public bool IsConnected {
			get {
				return !mInvalued;
			}
		}

		public bool Connect(string address,int sendTimeOut, int recvTimeOut) {
			if(!mInvalued) {
				return true;
			}

			if(address==null || address.Length==0) {
				Warning("URL is null or empty");
				return false;
			}							

			string url=address;

			string host=string.Empty;

			// 格式如: http://host:port/path
			// 将上面链接拆分为 host:port 和 /path 两个部分
			int index=-1;
			if((index=url.IndexOf(URL_HTTP_TAG))>=0) {
				url=url.Substring(index+URL_HTTP_TAG.Length);
			}

			if((index=url.IndexOf(':'))>=0) {
				// The Host header gets only the part before the colon, so the port is not sent in
				// it.
				host=url.Substring(0,index);
			}else{
				host=url.Split('/')[0];
			}

			if((index=url.IndexOf('/'))>0) {
				mContext=url.Substring(index);
				url=url.Substring(0,index);
			}else{
				mContext="/";
			}

			if(mSC.Connect(url,sendTimeOut,recvTimeOut)) {
				mInvalued=false;

				// 增加HOST域
				AddHeader("Host", host);

				return true;
			}else{
				Close();

				return false;
			}
		}

		public bool Send(byte[] msg) {
			if(mInvalued) {
				Warning("HTTP is invalued, Plz use Connect function first.");
				return false;
			}
			mContent=msg;

			ByteStreamWriter writer=new ByteStreamWriter();

			try{
				if(isPost) {
					writer.WriteUTF8("POST ");
				}else{
					writer.WriteUTF8("GET ");
				}

				writer.WriteUTF8(mContext+" HTTP/1.0");

				//header
				for(int i=0;i<mHeader.Count;i++) {
					string k=(string)mHeader.GetKey(i);
					string v=(string)mHeader.GetByIndex(i);

					writer.WriteUTF8("\n" + k + ": " + v);
				}
				writer.WriteUTF8("\nContent-Length: "+msg.Length);
				writer.WriteUTF8("\nConnection: close\n\n");

				//content
				writer.WriteBytes(msg);

				//send
				return mSC.Send(writer.GetBuffer());

			}catch{
				// Any write error drops the connection, so the caller must Connect again.
				Close();

				return false;
			}finally{
				writer.Dispose();
			}
		}

		public bool Receive(ref byte[] data) {
			if(mInvalued) {
				Warning("HTTP is invalued, Plz use Connect function first.");
				return false;
			}

			byte[] rec=null;
			bool ret=mSC.Receive(ref rec);

			if(ret){
				// When the read succeeds but returns null bytes, data is left untouched and true
				// is returned.
				if(rec==null) {
					Warning("Receive string is null.");
				}else{

					mRecHeader.Clear();

					// 解析返回数据
					string[] headers=AnalyzeData(rec);
					// 返回值
					string[] resps=headers[0].Split(URL_RESP_SPLIT_SPACE,StringSplitOptions.RemoveEmptyEntries);
					// The status line is split on spaces: "HTTP/1.0 200 OK" gives code 200 and
					// text "OK". Only the first word of a multi-word reason is kept, and a missing
					// reason gives an empty text.
					int stateCode=int.Parse(resps[1]);
					string stateStr=resps.Length>2?resps[2]:string.Empty;

					if(stateCode==200){
						// 分析数据正文长度
						int dataLength=0;
						// Starts at 1 to skip the status line. A missing Content-Length leaves the
						// length at 0 and gives an empty body.
						for(int i=1;i<headers.Length;i++){
							if(headers[i].IndexOf("Content-Length: ",StringComparison.OrdinalIgnoreCase)!=-1){
								dataLength=int.Parse(headers[i].Substring("Content-Length: ".Length));
								break;
							}
						}

						// 获得数据正文
						data=new byte[dataLength];
						// Takes the last dataLength bytes of the response. These are the body
						// because the server closes right after sending it.
						Array.Copy(rec,rec.Length-dataLength,data,0,dataLength);
					}else{
						Warning("Server is out of service");

						if(sProcessStateCode!=null){
							sProcessStateCode(stateCode,stateStr);
						}

						return false;
					}
				} 	
			}else{
				Close();
				Warning("Receive : Receive failed");
				return false;
			}
			return true;
		}

		public void Close() {
			mHeader.Clear();
			mRecHeader.Clear();
			mContext=string.Empty;
			mContent=null;

			mSC.Close();
			mInvalued=true;
		}

		/// <summary>
		/// Splits the bytes at each CRLF into UTF-8 lines and stops at the first empty line, which
		/// ends the headers. Then it drops empty entries, so element 0 is the status line. strlen
		/// is set to -1 and raised back to 0 at the end of the pass, and index++ skips the LF.
		/// </summary>
		string[] AnalyzeData(byte[] data){
			ArrayList headers=new ArrayList();

			int start=0;
			int index=0;
			int strlen=0;
			for(;index<data.Length-1;index++) {
				if(data[index]==0x0d && data[index+1]==0x0a) {
					string line=Encoding.UTF8.GetString(data,start,strlen);
					headers.Add(line);
					start=index+2;
					strlen=-1;
					if(line.Length==0) {
						break;
					}
					index++;
				}

				strlen++;
			}

			for(int i=headers.Count-1; i>=0; i--) {
				if(string.IsNullOrEmpty((string)headers[i])) {
					headers.RemoveAt(i);
				}
			}

			return (string[])(headers.ToArray(typeof(string)));
		}

		/// <summary>
		/// SortedList.Add throws on a duplicate key, so each header name can be added only once per
		/// connection.
		/// </summary>
		public void AddHeader(string hkey,string hvalue) {
			mHeader.Add(hkey,hvalue);
		}

		static public void SetHttpStateCodeProcessor(PROCESS_STATE_CODE processor){
			sProcessStateCode=processor;
		}

		public void Log(string logStr){
			UNetUtility.Log("HTTP Log : "+logStr);
		}

		public void Warning(string warningStr){
			UNetUtility.LogWarning("HTTP warning : "+warningStr);
		}

		public void Error(string errorStr){
			UNetUtility.LogError("HTTP Err : "+errorStr);
		}
	}
}
