using System;

/// <summary>
/// Store receipt wrapper; fields default to empty strings so missing JSON fields never leave them
/// null.
/// </summary>
[Serializable]
public class ReceiptInformation
{
	public string Store = string.Empty;
	public string TransactionID = string.Empty;
	public string Payload = string.Empty;
}


/// <summary>
/// Inner receipt payload: the purchase JSON and its signature.
/// </summary>
[Serializable]
public class ReceiptPayLoad
{
	public string json = string.Empty;
	public string signature = string.Empty;
}
