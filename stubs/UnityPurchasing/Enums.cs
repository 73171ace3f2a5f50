// Stand-in for Unity IAP's enums (UnityEngine.Purchasing): only the values used.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, Subscription }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum PurchaseProcessingResult { Complete }

    public enum InitializationFailureReason { }

    public enum Result { False }
}
