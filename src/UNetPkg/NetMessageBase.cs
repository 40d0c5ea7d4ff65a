/*
 * Base for outgoing messages. On top of ProtocolBase it tracks a NetMessageState, requires
 * subclasses to produce the bytes to send, and keeps an error callback that ProcessErr invokes
 * with the message itself.
 */
namespace UNetPkg
{
	//消息协议
	public abstract class NetMessageBase:ProtocolBase{

		override public void AddContent(ByteStreamWriter writer){}

		override public void AnalyzeContent(ByteStreamReader reader){}

		protected NetMessageBase(){}

		// 消息状态
		private NetMessageState mState;
		/// <summary>
		/// Values outside Init..StateErr are stored as Invalue rather than rejected.
		/// </summary>
		public NetMessageState State{
			get{return mState;}
			set{
				if(value<NetMessageState.Init || value>=NetMessageState.StateMax) {
					mState=NetMessageState.Invalue;
				}else{
					mState=value;
				}
			}
		}

		abstract public byte[] GetSendData();

		//进程异常错误
		public delegate void PROCESS_ERR(NetMessageBase nm);

		protected PROCESS_ERR mProcessErr;

		protected virtual void Init(string channel, int code, PROCESS_RESULT cb, PROCESS_ERR errcb) {
			// A null channel or code -1 marks the message Invalue. Either way Init registers it as
			// a non-listener.
			if(channel==null || code==-1) {
				mState=NetMessageState.Invalue;
			}else{
				mState=NetMessageState.Init;
			}
			mProcessErr=errcb;

			Init(channel,code,false,cb);
		}

		sealed protected override void Init(string Channel, int code, bool isListener, PROCESS_RESULT cb) {
			base.Init(Channel, code, isListener, cb);
		}

		//消息处理错误
		public void ProcessErr(){
			if(mProcessErr!=null) {
				mProcessErr(this);
			}
		}
	}
}
