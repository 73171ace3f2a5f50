// Stand-in for Unity IAP's IStoreExtension (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    public interface IStoreExtension
    {
    }
}
