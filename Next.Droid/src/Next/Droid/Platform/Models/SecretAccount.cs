using Android.Runtime;
using Javax.Crypto;
using TelmeZo.Models;
using System;
using System.Text;

namespace Next.Droid.Platform.Models
{
	/// <summary>
	/// Wraps an account as key bytes so it can be stored through key-based secure storage.
	/// </summary>
	public class SecretAccount : Java.Lang.Object, ISecretKey
	{
		private byte[] bytes;

		public SecretAccount(Account account)
		{
			var str = account.Serialize();
			// The UTF-8 bytes of the serialised account form the key material.
			bytes = Encoding.UTF8.GetBytes(str);
		}
		
		// Gets the raw bytes content of the key.
		public byte[] GetEncoded()
		{
			return bytes;
		}

		//The key algorithm.
		public string Algorithm
		{
			get { return "RAW"; }
		}

		public string Format
		{
			get { return "RAW"; }
		}
	}
}
