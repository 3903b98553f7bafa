public enum ProductDataType
{
	NO_ADS,
	NO_ADS_SALE
}
