using System;
using System.IO;
using System.Text;
using System.Text.Json;

/// <summary>
/// Turns objects into bytes or text and back. The text is a JSON object holding the value's type
/// name and the value (public fields and properties), so StringToObject needs no type; the bytes
/// are that text in UTF-8.
/// </summary>
public static class ByteArrayUtil
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public static string ObjectToString(object obj)
	{
		if (obj == null)
		{
			return string.Empty;
		}
		return "{\"type\":" + JsonSerializer.Serialize(obj.GetType().AssemblyQualifiedName)
			+ ",\"value\":" + JsonSerializer.Serialize(obj, obj.GetType(), options) + "}";
	}

	/// <summary>
	/// An empty text, as PlayerPrefs gives for a missing key, is null.
	/// </summary>
	public static object StringToObject(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return null;
		}
		using (JsonDocument doc = JsonDocument.Parse(str))
		{
			Type type = Type.GetType(doc.RootElement.GetProperty("type").GetString(), true);
			return JsonSerializer.Deserialize(doc.RootElement.GetProperty("value").GetRawText(), type, options);
		}
	}

	public static byte[] ObjectToByteArray(object obj)
	{
		return Encoding.UTF8.GetBytes(ObjectToString(obj));
	}

	public static object ByteArrayToObject(byte[] bytes)
	{
		return StringToObject(Encoding.UTF8.GetString(bytes));
	}

	public static void CopyStream(Stream input, Stream output, int bufferSize)
	{
		byte[] buffer = new byte[bufferSize];
		int read;
		while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
		{
			output.Write(buffer, 0, read);
		}
	}

	public static byte[] joinBytes(byte[] first, byte[] second)
	{
		byte[] joined = new byte[first.Length + second.Length];
		Buffer.BlockCopy(first, 0, joined, 0, first.Length);
		Buffer.BlockCopy(second, 0, joined, first.Length, second.Length);
		return joined;
	}
}
