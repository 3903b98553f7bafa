// Stand-in for eldetec's receipt ValidationManager: Verify answers at once, valid only for a receipt the store stand-in issued for a paid purchase; no network call.
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace eldetec
{
	[Serializable]
	public class JSONValidationResultData
	{
		public string status;
		public string message;
	}

	public class ValidationManager : MonoBehaviour
	{
		static ValidationManager instance;

		public string verifyUrlIos;
		public string verifyUrlAndroid;

		public static event Action OnVerifyStart;
		public static event Action<JSONValidationResultData> OnVerifyComplete;
		public static event Action<JSONValidationResultData> OnVerifyError;

		void Awake()
		{
			instance = this;
		}

		public static ValidationManager GetInstance()
		{
			if (instance == null)
			{
				instance = FindObjectOfType<ValidationManager>();
			}
			return instance;
		}

		public void Verify(string json, string signature, string productId)
		{
			EngineHost.Print("[verify] " + productId);
			if (OnVerifyStart != null)
			{
				OnVerifyStart();
			}
			if (UnityPurchasing.WasIssued(json, signature, productId))
			{
				if (OnVerifyComplete != null)
				{
					OnVerifyComplete(new JSONValidationResultData { status = "0", message = "valid" });
				}
			}
			else if (OnVerifyError != null)
			{
				OnVerifyError(new JSONValidationResultData { status = "21002", message = "invalid receipt" });
			}
		}
	}
}
