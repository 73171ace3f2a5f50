namespace Utils
{
    /// <summary>
    /// The ad SDK's event log; writes through Debug.Log.
    /// </summary>
    public class DebugLogger
    {
        private static DebugLogger _inst;
        public static DebugLogger GetInstance()
        {
            if (_inst == null)
            {
                _inst = new DebugLogger();
            }
            return _inst;
        }

        public void Log(string message)
        {
            UnityEngine.Debug.Log(message);
        }
    }
}
