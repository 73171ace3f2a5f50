// Stand-in for Unity IAP's MacAppStore store name (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    public static class MacAppStore
    {
        public const string Name = "MacAppStore";
    }
}
