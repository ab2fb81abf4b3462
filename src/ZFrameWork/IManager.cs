namespace ZFrameWork
{
    /// <summary>
    /// One shared instance of each manager, made on first use.
    /// </summary>
    public static class IManager<T> where T : new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }

                return instance;
            }
        }
    }
}
