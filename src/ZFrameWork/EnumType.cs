using UnityEngine;
using System.Security.Cryptography.X509Certificates;

//开发模式类型
public enum DevType
{
    /// <summary>
    /// In SdkManager, Debug turns on Bugly debug mode and logs every analytics event before it is
    /// sent.
    /// </summary>
    Debug, Release
}

/// <summary>
/// 分享平台
/// </summary>
public enum SharePlatform
{
    DOUYIN,
}

/// <summary>
/// 分享类型
/// </summary>
public enum ShareType
{
    VIDEO,
}

namespace ZFrameWork
{
    public static class AnimationDefine
    {
        public const string RUN = "run";
        public const string IDLE = "idle";
    }

    /// <summary>
    /// ab卸载规则
    /// </summary>
    public enum ABUnLoadType
    {
        //未被引用丢弃
        UN_LOAD_IN_NO_REF = 0,
        //不能被卸载 资源会一直保留
        DO_NOT_UN_LOAD = 2
    }

    public delegate void DelegateBoolMethod(bool value);
}
