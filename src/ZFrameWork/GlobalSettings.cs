using System.IO;
using LitJson;
using UnityEngine;

namespace ZFrameWork
{
    /// <summary>
    /// 全局设置: kept as JSON in GlobalSettings.json under persistentDataPath.
    /// </summary>
    public class GlobalSettings
    {
        private static GlobalSettings instance;

        /// <summary>
        /// Read back from the settings file when it is there, else the defaults.
        /// </summary>
        public static GlobalSettings Instance
        {
            get
            {
                if (instance == null)
                {
                    string path = FilePath();
                    instance = File.Exists(path)
                        ? JsonMapper.ToObject<GlobalSettings>(File.ReadAllText(path))
                        : new GlobalSettings();
                }

                return instance;
            }
        }

        public GameSettings Game = new GameSettings();
        public ConnectionSettings Connection = new ConnectionSettings();

        /// <summary>
        /// Writes the settings' parts; LitJson would walk the static Instance too.
        /// </summary>
        public static void Save()
        {
            File.WriteAllText(FilePath(), JsonMapper.ToJson(new { Instance.Game, Instance.Connection }));
        }

        private static string FilePath()
        {
            return Path.Combine(Application.persistentDataPath, "GlobalSettings.json");
        }

        /// <summary>
        /// 游戏设置
        /// </summary>
        public class GameSettings
        {
            public DevType devType = DevType.Debug;

            /// <summary>
            /// The head image: a URL, or a file name under persistentDataPath once downloaded.
            /// </summary>
            public string HeadUrl;
        }

        /// <summary>
        /// 账号连接
        /// </summary>
        public class ConnectionSettings
        {
            public string UserId;
            public string HeadUrl;
        }
    }
}
