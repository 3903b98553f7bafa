public enum PurchaseType
{
	Default,
	Coin,
	Facebook,
	Instagram,
	Challenge
}
