/// <summary>
/// 横幅广告位置
/// </summary>
public enum BannerPosition
{
    /// <summary>
    /// showBannerAd is only ever called with BOTTOM. Keep both values fixed.
    /// </summary>
    TOP = 0,
    BOTTOM = 1
}
