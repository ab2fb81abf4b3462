namespace ZFrameWork
{
    /// <summary>
    /// Marks a class that the game's Lua scripts reach through a generated wrap.
    /// </summary>
    public interface IWrap
    {
    }
}
