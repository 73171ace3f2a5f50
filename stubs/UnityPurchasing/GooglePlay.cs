// Stand-in for Unity IAP's GooglePlay store name (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }
}
