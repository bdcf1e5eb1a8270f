// Stand-in for SevenZip.Compression.LZMA.Encoder (7-Zip LZMA SDK): WriteCoderProperties and Code as
// src/AssetBundleLoadManagerBase.cs (CompressFileLZMA) calls them, handing the work on to SharpCompress's LzmaStream.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
	public class Encoder
	{
		private readonly LzmaEncoderProperties _properties = LzmaEncoderProperties.Default;

		/// <summary>
		/// Writes the 5 property bytes (lc/lp/pb, dictionary size) that Decoder.SetDecoderProperties reads back.
		/// </summary>
		public void WriteCoderProperties(Stream outStream)
		{
			byte[] properties;
			using (LzmaStream probe = new LzmaStream(_properties, false, Stream.Null))
			{
				properties = probe.Properties;
			}
			outStream.Write(properties, 0, properties.Length);
		}

		/// <summary>
		/// Compresses inSize bytes of inStream (all of it for -1) into outStream as a raw LZMA stream, leaving outStream open.
		/// </summary>
		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			using (LzmaStream lzma = new LzmaStream(_properties, false, outStream))
			{
				byte[] buffer = new byte[1 << 16];
				long left = inSize < 0 ? long.MaxValue : inSize;
				while (left > 0)
				{
					int read = inStream.Read(buffer, 0, (int)System.Math.Min(buffer.Length, left));
					if (read <= 0)
					{
						break;
					}
					lzma.Write(buffer, 0, read);
					left -= read;
				}
			}
		}
	}
}
