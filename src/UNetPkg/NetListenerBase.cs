/*
 * Base for incoming-message listeners. Init always registers with the listener flag set, and the
 * sealed override stops subclasses from changing it. Subclasses state whether they fire once and
 * how to clone themselves.
 */
namespace UNetPkg
{
	// 消息监听
	public abstract class NetListenerBase:ProtocolBase{

		override public void AddContent(ByteStreamWriter writer){}

		override public void AnalyzeContent(ByteStreamReader reader){}

		protected NetListenerBase(){
		}

		abstract public bool IsOneShot{ get; }

		abstract public NetListenerBase CreateInstance();

		protected virtual void Init(string channel, int code, PROCESS_RESULT cb) {
			Init(channel,code,true,cb);
		}

		sealed protected override void Init(string Channel, int code, bool isListener, PROCESS_RESULT cb) {
			base.Init(Channel, code, isListener, cb);
		}

	}
}
