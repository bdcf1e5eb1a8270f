// Stand-in for SevenZip.Compression.LZMA.Decoder (7-Zip LZMA SDK): SetDecoderProperties and Code as
// src/AssetBundleLoadManagerBase.cs (DecompressFileLZMA) calls them, handing the work on to SharpCompress's LZMA decoder.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
	public class Decoder
	{
		private readonly SharpCompress.Compressors.LZMA.Decoder _decoder = new SharpCompress.Compressors.LZMA.Decoder();

		public void SetDecoderProperties(byte[] properties)
		{
			_decoder.SetDecoderProperties(properties);
		}

		/// <summary>
		/// Decompresses from inStream into outStream until outSize bytes are written.
		/// </summary>
		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			// SharpCompress's decoder reports a data error for an empty output; an empty file has nothing to decode.
			if (outSize == 0)
			{
				return;
			}
			_decoder.Code(inStream, outStream, inSize, outSize, progress);
		}
	}
}
