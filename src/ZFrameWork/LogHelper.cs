/*
 * Forwards messages to Unity's Debug log; errors go through Debug.LogError, which writes to
 * standard error.
 */
using UnityEngine;

namespace ZFrameWork
{
    /// <summary>
    /// 日志输出
    /// </summary>
    public static class LogHelper
    {
        public static void Log(string msg)
        {
            Debug.Log(msg);
        }

        public static void LogError(string msg)
        {
            Debug.LogError(msg);
        }
    }
}
