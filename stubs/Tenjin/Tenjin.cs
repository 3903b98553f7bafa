// Stand-in for the Tenjin attribution SDK: Connect and Transaction print one "[tenjin] ..." line each; nothing is sent.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Tenjin
{
	static readonly Dictionary<string, BaseTenjin> instances = new Dictionary<string, BaseTenjin>();

	public static BaseTenjin getInstance(string apiKey)
	{
		string key = apiKey ?? string.Empty;
		BaseTenjin instance;
		if (!instances.TryGetValue(key, out instance))
		{
			instance = new BaseTenjin();
			instances[key] = instance;
		}
		return instance;
	}
}

public class BaseTenjin
{
	public void Connect()
	{
		EngineHost.Print("[tenjin] connect");
	}

	public void Transaction(string productId, string currencyCode, int quantity, double unitPrice, string transactionId, string receipt, string signature)
	{
		// Here transactionId, receipt and signature are dropped; the SDK forwards them.
		EngineHost.Print("[tenjin] transaction " + productId + " " + currencyCode + " " + quantity + " " + unitPrice.ToString(CultureInfo.InvariantCulture));
	}
}
