using System;
using System.Collections;
using UnityEngine;

namespace ZFrameWork
{
    /// <summary>
    /// 下载工具
    /// </summary>
    public class WWWTools
    {
        /// <summary>
        /// True once the last Download has ended.
        /// </summary>
        public bool IsFinished;

        /// <summary>
        /// Fetches url; on success onBytes(bytes) then callback(true), on an error callback(false).
        /// </summary>
        public IEnumerator Download(string url, Action<byte[]> onBytes, Action<bool> callback)
        {
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                onBytes?.Invoke(www.bytes);
                callback?.Invoke(true);
            }
            else
            {
                LogHelper.LogError("下载失败 " + url + " : " + www.error);
                callback?.Invoke(false);
            }

            IsFinished = true;
        }
    }
}
