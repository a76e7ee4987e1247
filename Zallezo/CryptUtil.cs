using System.Text;

namespace Zallezo
{
	/// <summary>
	/// The protocol's byte transform: each byte is XORed with the bytes of the key, repeated over
	/// the data. Applying it twice gives the bytes back, so the same call serves sending and
	/// receiving. An empty key stands for the default key, so CryptBytes(b) equals CryptBytes(b, "").
	/// </summary>
	public static class CryptUtil
	{
		const string DEFAULT_KEY = "Zallezo";

		public static byte[] CryptBytes(byte[] data)
		{
			return CryptBytes(data, string.Empty);
		}

		public static byte[] CryptBytes(byte[] data, string key)
		{
			byte[] keyBytes = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(key) ? DEFAULT_KEY : key);
			byte[] result = new byte[data.Length];
			for (int i = 0; i < data.Length; i++)
			{
				result[i] = (byte)(data[i] ^ keyBytes[i % keyBytes.Length]);
			}
			return result;
		}
	}
}
