// Stand-in for Unity IAP's AppleAppStore store name (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }
}
