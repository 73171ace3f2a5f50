namespace UFrame.Common
{
    /// <summary>
    /// One lazily made instance of T, reached through GetInstance().
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T _instance;
        public static T GetInstance()
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
