/*
 * Purchasable product asset. productID returns the Play Store ID on every platform, appstoreID
 * included.
 */
using UnityEngine;
using UnityEngine.Purchasing;

[System.Serializable]
public class ProductData : ScriptableObject {
	public ProductDataType productDataType;
	public ProductType productType;
	public int price = 2;
	public string appstoreID = string.Empty;
	public string playstoreID = string.Empty;
	
	public string productID {
		get { return playstoreID; }
	}
}
