/*
 * Runs one function repeatedly on a dedicated thread until Stop is called, then calls an optional
 * stop callback on that thread.
 */
using UnityEngine;
using System.Threading;

namespace UNetPkg
{
	// 单线程任务
	public sealed class NetThread
	{
		public delegate bool NetThread_RunFunc();

		private Thread mThread;

		private bool mRunning;

		public bool IsRunning{
			get{return mRunning;}
		}

		private NetThread_RunFunc mRunFunc;

		public NetThread() {
			mRunFunc=null;
			mRunning=false;
			stopCB=null;

			// The thread is created only once, here, so Start can succeed only once per instance;
			// a second Thread.Start throws.
			mThread=new Thread(Run);
		}

		public void Start(NetThread_RunFunc runfunc) {
			this.mRunFunc=runfunc;
			mRunning=true;

			stopCB=null;

			mThread.Start();
		}

		public delegate void StopCallBack();
		private StopCallBack stopCB;

		// 强制性停止、析构线程
		public void Stop(StopCallBack cb) {
			this.stopCB=cb;
			this.mRunFunc=null;
			this.mRunning=false;
		}

		// 线程运行
		public void Run() {

			while(mRunning) {
				try{
					// A true result, or having no function, pauses 100 ms before the next call. A
					// false result calls again at once. Exceptions are swallowed with the same
					// pause.
					if ( mRunFunc == null || mRunFunc() ) {
                        Thread.Sleep(100);
					}
				}catch{
                    Thread.Sleep(100);
				}
			}

			// 线程正常退出后执行退出处理函数
			if(stopCB!=null) {
				stopCB();
			}
		}
	}

}
