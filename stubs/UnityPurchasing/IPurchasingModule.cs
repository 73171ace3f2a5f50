// Stand-in for Unity IAP's IPurchasingModule (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule
    {
    }
}
