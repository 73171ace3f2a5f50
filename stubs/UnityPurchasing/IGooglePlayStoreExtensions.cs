// Stand-in for Unity IAP's IGooglePlayStoreExtensions (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    public interface IGooglePlayStoreExtensions : IStoreExtension
    {
    }
}
