// Stand-in for Unity IAP's AmazonApps store name (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    public static class AmazonApps
    {
        public const string Name = "AmazonAppStore";
    }
}
