namespace Utils
{
    /// <summary>
    /// The ad SDK's event log; writes through Debug.Log.
    /// </summary>
    public class DebugLogger : UFrame.Common.Singleton<DebugLogger>
    {
        public void Log(string message)
        {
            UnityEngine.Debug.Log(message);
        }
    }
}
