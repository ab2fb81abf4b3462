using System.IO;
using UnityEngine;

namespace ZFrameWork
{
    /// <summary>
    /// 本地资源
    /// </summary>
    public class AssetMgr
    {
        /// <summary>
        /// Writes the image bytes to fileName under persistentDataPath.
        /// </summary>
        public void SaveLocalTexture(byte[] bytes, string fileName)
        {
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, fileName), bytes);
        }
    }
}
