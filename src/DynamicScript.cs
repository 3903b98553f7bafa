using System.Net;
using System.Net.Security;
using UnityEngine;

public class DynamicScript : MonoBehaviour
{
	/// <summary>
	/// From now on the app's HTTPS calls accept only server certificates whose chain validates.
	/// </summary>
	public void ValidateCertificate()
	{
		ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => {
			return sslPolicyErrors == SslPolicyErrors.None;
		};
		Debug.Log("[DynamicScript] Server certificate validation enabled.");
	}
}
