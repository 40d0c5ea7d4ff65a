/*
 * Declares a logging contract with separate calls for plain, warning and error messages.
 */
using UnityEngine;

namespace UNetPkg
{
    public interface IUNetLog
    {
        void Log(string logStr);
        void Warning(string warningStr);
        void Error(string errorStr);
    }
}
