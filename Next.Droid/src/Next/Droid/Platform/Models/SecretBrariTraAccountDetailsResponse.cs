/*
 * Wraps a BrariTraAccountDetailsResponse as a javax.crypto SecretKey: the constructor serializes
 * the response once and keeps its UTF-8 bytes, which GetEncoded returns, with both algorithm and
 * format reported as RAW.
 */
using Android.Runtime;
using Javax.Crypto;
using System;
using System.Text;
using AlmeTix.Shared.Models.BrariTra;

namespace Next.Droid.Platform.Models
{
	public class SecretBrariTraAccountDetailsResponse : Java.Lang.Object, ISecretKey
	{
		private byte[] bytes;

		public SecretBrariTraAccountDetailsResponse(BrariTraAccountDetailsResponse brariTraAccountDetailsResponse)
		{
			var str = brariTraAccountDetailsResponse.Serialize();
			bytes = Encoding.UTF8.GetBytes(str);
		}

		public byte[] GetEncoded()
		{
			return bytes;
		}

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
