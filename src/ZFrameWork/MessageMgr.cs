using System.Collections.Generic;

namespace ZFrameWork
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum EventMsgType
    {
        /// <summary>
        /// To and from the game's Lua scripts.
        /// </summary>
        LUA
    }

    /// <summary>
    /// The hub between C# and the game's Lua scripts: listeners register by type and message name,
    /// and Send calls each with the message's arguments. A message nobody listens to is dropped.
    /// </summary>
    public class MessageMgr
    {
        private readonly Dictionary<(EventMsgType, string), EventCallback> listeners =
            new Dictionary<(EventMsgType, string), EventCallback>();

        public void AddListener(EventMsgType type, string msgName, EventCallback callback)
        {
            listeners.TryGetValue((type, msgName), out EventCallback existing);
            listeners[(type, msgName)] = existing + callback;
        }

        /// <summary>
        /// Each listener gets the arguments as one object[].
        /// </summary>
        public void Send(EventMsgType type, string msgName, params object[] args)
        {
            if (listeners.TryGetValue((type, msgName), out EventCallback callback))
            {
                callback(args);
            }
        }
    }
}
