// Stand-in for tolua's LuaInterface (Lua_Debug) and Unity's AOT attribute, which the first
// commit's LuaInterface/Define.cs names.
using System;

namespace LuaInterface
{
    /// <summary>
    /// What a Lua hook is told about the running function; no member is read here.
    /// </summary>
    public struct Lua_Debug
    {
    }
}

namespace AOT
{
    /// <summary>
    /// Marks a static method that native code calls back.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
    }
}
