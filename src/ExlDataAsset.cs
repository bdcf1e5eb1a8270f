/*
 * Keeps an ExlData table as a byte array inside a Unity asset. SetExlDataBytes encodes a table
 * with SharpSerializer in size-optimized binary mode, and GetExlData decodes it with the same
 * mode.
 */
using UnityEngine;
using Polenter.Serialization;
using System.IO;

public class ExlDataAsset : ScriptableObject {
	[SerializeField]
	byte[] _bytes;

	public ExlDataAsset()
	{
	}

	public ExlData GetExlData()
	{
		var memroyStream = new MemoryStream(_bytes);
		var serializeSetting = new SharpSerializerBinarySettings(BinarySerializationMode.SizeOptimized);
		var serializer = new Polenter.Serialization.SharpSerializer(serializeSetting);
		// Every call builds a new instance. The `as` cast gives null when the bytes decode to
		// another type, and Init runs only on a real ExlData.
		var exlDataObj = serializer.Deserialize(memroyStream) as ExlData;
		if (exlDataObj != null){
			exlDataObj.Init();
		}
		return exlDataObj;
	}

	public void SetExlDataBytes(ExlData exl)
	{
		var memroyStream = new MemoryStream();
		var serializeSetting = new SharpSerializerBinarySettings(BinarySerializationMode.SizeOptimized);
		var serializer = new Polenter.Serialization.SharpSerializer(serializeSetting);
		serializer.Serialize(exl, memroyStream);
		_bytes = memroyStream.ToArray();
	}
}
