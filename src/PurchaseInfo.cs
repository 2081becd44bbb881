/// <summary>
/// A purchase as the store's JSON gives it, read with LitJson's JsonMapper.
/// </summary>
public class PurchaseInfo
{
	public string productId;
	public string purchaseToken;
}
