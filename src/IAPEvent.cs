using eDriven.Core.Events;

/// <summary>
/// Purchase request and result events; productData is null when the bare constructor is used.
/// </summary>
public class IAPEvent : Event
{
    public const string DO_IAP_PURCHASE_PRODUCT     = "DoIapPurchaseProduct";
    public const string ON_IAP_PURCHASE_SUCCEED     = "OnIapPurchaseSucceed";
    public const string ON_IAP_PURCHASE_FAILED      = "OnIapPurchaseFailed";

    public ProductData productData;    

    public IAPEvent(string type) : base(type) { }
    public IAPEvent(string type, ProductData productData) : base(type)
    {
        this.productData = productData;
    }
}
