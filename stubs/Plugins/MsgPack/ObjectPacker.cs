// Stand-in for the MsgPack library's ObjectPacker: packs an object's public fields as a
// MessagePack map keyed by field name, and unpacks such a map into a new object of a given type,
// ignoring keys the type lacks. The work is handed on to the MessagePack package with its
// contractless resolver (public members only).
using System;
using MessagePack;
using MessagePack.Resolvers;

namespace MsgPack
{
	public class ObjectPacker
	{
		static readonly MessagePackSerializerOptions options = ContractlessStandardResolver.Options;

		public byte[] Pack(object o)
		{
			if (o == null) return MessagePackSerializer.Serialize<object>((object)null, options);
			return MessagePackSerializer.Serialize(o.GetType(), o, options);
		}

		public object Unpack(Type type, byte[] buf)
		{
			return MessagePackSerializer.Deserialize(type, buf, options);
		}
	}
}
