using UnityEngine;
using tk2dRuntime;

namespace UNetPkg
{
    public enum NetMessageState
    {
        Invalue = 0,
        Init = 1,       //发送之前
        ProcessServerData = 2,  //接受数据之后，开始解析
        /// <summary>
        /// Members from here number implicitly from 3; inserting one shifts every later value.
        /// </summary>
        Complete,       //发送成功
        ConnErr,        //服务器连接异常
        SendErr,        //服务器发送失败
        RecvErr,        //服务器接受失败
        StateErr,       //顺序异常
        StateMax,       //最后一个状态
    }
}
