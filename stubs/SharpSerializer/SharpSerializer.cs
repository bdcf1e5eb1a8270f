// Stand-in for Polenter.Serialization.SharpSerializer (SharpSerializer), binary format only: Serialize(object, Stream)
// and Deserialize(Stream) as src/ExlDataAsset.cs calls them. Written from that caller: a value is a tag byte and its
// type, then its content; the type and property names are written once and referred to by index afterwards.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Polenter.Serialization.Serializing;
using TypeInfo = Polenter.Serialization.Serializing.TypeInfo;

namespace Polenter.Serialization
{
	public sealed class SharpSerializer
	{
		private const byte NullTag = 0;
		private const byte SimpleTag = 1;
		private const byte ArrayTag = 2;
		private const byte DictionaryTag = 3;
		private const byte ListTag = 4;
		private const byte ComplexTag = 5;

		private const byte NamedType = 0;
		private const byte ArrayType = 1;
		private const byte GenericType = 2;

		private readonly SharpSerializerBinarySettings _settings;

		private readonly TypeInfoCollection _typeInfos = new TypeInfoCollection();

		private List<Type> _types;

		private List<string> _names;

		public SharpSerializer(SharpSerializerBinarySettings settings)
		{
			_settings = settings;
		}

		public void Serialize(object data, Stream stream)
		{
			_types = new List<Type>();
			_names = new List<string>();
			// Only the encoding is taken from the settings; the library's other settings, such as
			// its binary mode, change nothing here.
			using (BinaryWriter writer = new BinaryWriter(stream, _settings.Encoding, true))
			{
				WriteValue(writer, data);
				writer.Flush();
			}
		}

		public object Deserialize(Stream stream)
		{
			_types = new List<Type>();
			_names = new List<string>();
			using (BinaryReader reader = new BinaryReader(stream, _settings.Encoding, true))
			{
				return ReadValue(reader);
			}
		}

		private TypeInfo GetTypeInfo(Type type)
		{
			TypeInfo info = _typeInfos.TryGetTypeInfo(type);
			if (info == null)
			{
				info = new TypeInfo(type);
				_typeInfos.Add(info);
			}
			return info;
		}

		private static bool IsSimple(Type type)
		{
			// Simple here means any TypeCode other than Object, Empty or DBNull, so enums count
			// too; the library also writes Guid, TimeSpan and Type as simple values, which here
			// take the complex path.
			TypeCode code = Type.GetTypeCode(type);
			return code != TypeCode.Object && code != TypeCode.Empty && code != TypeCode.DBNull;
		}

		//----------------
		// Writing
		//----------------
		private void WriteValue(BinaryWriter writer, object value)
		{
			if (value == null)
			{
				writer.Write(NullTag);
				return;
			}
			Type type = value.GetType();
			if (IsSimple(type))
			{
				writer.Write(SimpleTag);
				WriteType(writer, type);
				WriteSimple(writer, type, value);
			}
			else if (type.IsArray)
			{
				Array array = (Array)value;
				writer.Write(ArrayTag);
				WriteType(writer, type);
				writer.Write7BitEncodedInt(array.Length);
				foreach (object item in array)
				{
					WriteValue(writer, item);
				}
			}
			else if (value is IDictionary)
			{
				IDictionary dictionary = (IDictionary)value;
				writer.Write(DictionaryTag);
				WriteType(writer, type);
				writer.Write7BitEncodedInt(dictionary.Count);
				foreach (DictionaryEntry entry in dictionary)
				{
					WriteValue(writer, entry.Key);
					WriteValue(writer, entry.Value);
				}
			}
			else if (value is IList)
			{
				IList list = (IList)value;
				writer.Write(ListTag);
				WriteType(writer, type);
				writer.Write7BitEncodedInt(list.Count);
				foreach (object item in list)
				{
					WriteValue(writer, item);
				}
			}
			else
			{
				TypeInfo info = GetTypeInfo(type);
				writer.Write(ComplexTag);
				WriteType(writer, type);
				writer.Write7BitEncodedInt(info.Properties.Count);
				foreach (PropertyInfo property in info.Properties)
				{
					WriteName(writer, property.Name);
					WriteValue(writer, property.GetValue(value, null));
				}
			}
		}

		private void WriteType(BinaryWriter writer, Type type)
		{
			int index = _types.IndexOf(type);
			if (index >= 0)
			{
				writer.Write7BitEncodedInt(index);
				return;
			}
			// A new type takes the next index, then its definition follows; types named inside it take the indexes after.
			writer.Write7BitEncodedInt(_types.Count);
			_types.Add(type);
			if (type.IsArray)
			{
				writer.Write(ArrayType);
				WriteType(writer, type.GetElementType());
			}
			else if (type.IsGenericType)
			{
				Type[] arguments = type.GetGenericArguments();
				writer.Write(GenericType);
				WriteName(writer, type.GetGenericTypeDefinition().FullName);
				writer.Write7BitEncodedInt(arguments.Length);
				foreach (Type argument in arguments)
				{
					WriteType(writer, argument);
				}
			}
			else
			{
				// The name carries no assembly: it is looked up in the serializer's own assembly and the core library, so a
				// table written by a tool that compiles the same classes reads back in the game.
				writer.Write(NamedType);
				WriteName(writer, type.FullName);
			}
		}

		private void WriteName(BinaryWriter writer, string name)
		{
			int index = _names.IndexOf(name);
			if (index >= 0)
			{
				writer.Write7BitEncodedInt(index);
				return;
			}
			writer.Write7BitEncodedInt(_names.Count);
			_names.Add(name);
			writer.Write(name);
		}

		private static void WriteSimple(BinaryWriter writer, Type type, object value)
		{
			switch (Type.GetTypeCode(type))
			{
			case TypeCode.Boolean:
				writer.Write(Convert.ToBoolean(value));
				break;
			case TypeCode.Char:
				writer.Write(Convert.ToChar(value));
				break;
			case TypeCode.SByte:
				writer.Write(Convert.ToSByte(value));
				break;
			case TypeCode.Byte:
				writer.Write(Convert.ToByte(value));
				break;
			case TypeCode.Int16:
				writer.Write(Convert.ToInt16(value));
				break;
			case TypeCode.UInt16:
				writer.Write(Convert.ToUInt16(value));
				break;
			case TypeCode.Int32:
				writer.Write(Convert.ToInt32(value));
				break;
			case TypeCode.UInt32:
				writer.Write(Convert.ToUInt32(value));
				break;
			case TypeCode.Int64:
				writer.Write(Convert.ToInt64(value));
				break;
			case TypeCode.UInt64:
				writer.Write(Convert.ToUInt64(value));
				break;
			case TypeCode.Single:
				writer.Write(Convert.ToSingle(value));
				break;
			case TypeCode.Double:
				writer.Write(Convert.ToDouble(value));
				break;
			case TypeCode.Decimal:
				writer.Write(Convert.ToDecimal(value));
				break;
			case TypeCode.DateTime:
				writer.Write(((DateTime)value).ToBinary());
				break;
			default:
				writer.Write((string)value);
				break;
			}
		}

		//----------------
		// Reading
		//----------------
		private object ReadValue(BinaryReader reader)
		{
			byte tag = reader.ReadByte();
			if (tag == NullTag)
			{
				return null;
			}
			Type type = ReadType(reader);
			switch (tag)
			{
			case SimpleTag:
				return ReadSimple(reader, type);
			case ArrayTag:
			{
				// A multi-dimensional array is written as its elements in order and comes back as
				// a one-dimensional array of the same length; the library keeps its ranks and
				// bounds.
				Array array = Array.CreateInstance(type.GetElementType(), reader.Read7BitEncodedInt());
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(ReadValue(reader), i);
				}
				return array;
			}
			case DictionaryTag:
			{
				IDictionary dictionary = (IDictionary)Activator.CreateInstance(type, true);
				int count = reader.Read7BitEncodedInt();
				for (int i = 0; i < count; i++)
				{
					object key = ReadValue(reader);
					dictionary.Add(key, ReadValue(reader));
				}
				return dictionary;
			}
			case ListTag:
			{
				IList list = (IList)Activator.CreateInstance(type, true);
				int count = reader.Read7BitEncodedInt();
				for (int i = 0; i < count; i++)
				{
					list.Add(ReadValue(reader));
				}
				return list;
			}
			case ComplexTag:
			{
				object obj = Activator.CreateInstance(type, true);
				int count = reader.Read7BitEncodedInt();
				for (int i = 0; i < count; i++)
				{
					string name = ReadName(reader);
					object value = ReadValue(reader);
					// A property the class no longer has is skipped.
					PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
					if (property != null)
					{
						property.SetValue(obj, value, null);
					}
				}
				return obj;
			}
			default:
				throw new InvalidDataException("SharpSerializer: unknown element tag " + tag);
			}
		}

		private Type ReadType(BinaryReader reader)
		{
			int index = reader.Read7BitEncodedInt();
			if (index < _types.Count)
			{
				return _types[index];
			}
			_types.Add(null);
			Type type;
			byte kind = reader.ReadByte();
			if (kind == ArrayType)
			{
				type = ReadType(reader).MakeArrayType();
			}
			else if (kind == GenericType)
			{
				Type definition = Type.GetType(ReadName(reader), true);
				Type[] arguments = new Type[reader.Read7BitEncodedInt()];
				for (int i = 0; i < arguments.Length; i++)
				{
					arguments[i] = ReadType(reader);
				}
				type = definition.MakeGenericType(arguments);
			}
			else
			{
				type = Type.GetType(ReadName(reader), true);
			}
			_types[index] = type;
			return type;
		}

		private string ReadName(BinaryReader reader)
		{
			int index = reader.Read7BitEncodedInt();
			if (index < _names.Count)
			{
				return _names[index];
			}
			string name = reader.ReadString();
			_names.Add(name);
			return name;
		}

		private static object ReadSimple(BinaryReader reader, Type type)
		{
			object value;
			switch (Type.GetTypeCode(type))
			{
			case TypeCode.Boolean:
				value = reader.ReadBoolean();
				break;
			case TypeCode.Char:
				value = reader.ReadChar();
				break;
			case TypeCode.SByte:
				value = reader.ReadSByte();
				break;
			case TypeCode.Byte:
				value = reader.ReadByte();
				break;
			case TypeCode.Int16:
				value = reader.ReadInt16();
				break;
			case TypeCode.UInt16:
				value = reader.ReadUInt16();
				break;
			case TypeCode.Int32:
				value = reader.ReadInt32();
				break;
			case TypeCode.UInt32:
				value = reader.ReadUInt32();
				break;
			case TypeCode.Int64:
				value = reader.ReadInt64();
				break;
			case TypeCode.UInt64:
				value = reader.ReadUInt64();
				break;
			case TypeCode.Single:
				value = reader.ReadSingle();
				break;
			case TypeCode.Double:
				value = reader.ReadDouble();
				break;
			case TypeCode.Decimal:
				value = reader.ReadDecimal();
				break;
			case TypeCode.DateTime:
				value = DateTime.FromBinary(reader.ReadInt64());
				break;
			default:
				return reader.ReadString();
			}
			if (type.IsEnum)
			{
				return Enum.ToObject(type, value);
			}
			return value;
		}
	}
}
