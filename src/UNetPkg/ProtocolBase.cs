/*
 * Shared base for network protocols. Init records the channel, protocol code, listener flag and
 * result callback and clears any cached reply. SaveServerData caches the reply bytes.
 * ProcessResult hands that cache to the callback, or null when nothing was saved.
 */
namespace UNetPkg
{
	public abstract class ProtocolBase
	{
		// 逻辑层函数
		public delegate void PROCESS_RESULT(byte[] data);

		private bool mIsListener;
		public bool IsListener{
			get{return mIsListener;}
		}
		private string mChannel;
		public string Channel{
			get{return mChannel;}
		}
		private int mProtocolCode;
		public int ProtocolCode{
			get{return mProtocolCode;}
		}

		// 结果缓存
		private byte[] mServerData;

		protected PROCESS_RESULT mProcessResult;

		protected ProtocolBase(){
		}

		// 对象初始化函数
		protected virtual void Init(string channel, int code, bool isListener, PROCESS_RESULT cb) {
			mServerData=null;
			this.mChannel=channel;
			this.mProtocolCode=code;
			this.mIsListener=isListener;
			this.mProcessResult=cb;
		}

		// 放入服务器返回的数据
		public void SaveServerData(byte[] data){
			this.mServerData=data;
		}

		/// <summary>
		/// Subclasses write their fields into the outgoing stream here and read them back in
		/// AnalyzeContent.
		/// </summary>
		abstract public void AddContent(ByteStreamWriter writer);

		abstract public void AnalyzeContent(ByteStreamReader reader);

		// 处理消息返回的数据
		public void ProcessResult() {
			if(mProcessResult!=null) {
				mProcessResult(mServerData);
			}else{
				 UNetUtility.LogWarning("NetMessage has no process result function.");
			}
		}
	}

}
