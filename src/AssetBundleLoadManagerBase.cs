/*
 * Static file helpers for asset bundle handling: emptying and pruning directories, listing folders
 * and files, MD5 hashing of file contents, and LZMA packing and unpacking of single files. The
 * LZMA pair shares one on-disk layout: coder properties, then the original length as 8 bytes, then
 * the compressed stream. DecompressFileLZMA can therefore read back only what CompressFileLZMA
 * wrote. The _DelInFile variants replace a file in place through a temporary sibling. All members
 * are static and keep no state between calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using SevenZip.Compression.LZMA;
public class AssetBundleLoadManagerBase : MonoBehaviour
{
	/// <summary>
	/// Empties a directory by deleting its top-level files one by one and its subfolders
	/// recursively, but the folder at strPath itself remains. A missing folder counts as success.
	/// Any IO or permission error stops midway and yields false, possibly with part of the contents
	/// already gone.
	/// </summary>
	public static bool DeleteDir (string strPath)
	{
		try {
			strPath = strPath.Trim ().ToString ();
			if (Directory.Exists (strPath)) {
				string[] strDirs = Directory.GetDirectories (strPath);
				string[] strFiles = Directory.GetFiles (strPath);
				foreach (string strFile in strFiles) {
					File.Delete (strFile);
				}
				foreach (string strDir in strDirs) {
					Directory.Delete (strDir, true);
				}
			}
			return true;
		} catch (System.Exception) {
			return false;
		}
	}

	/// <summary>
	/// Applies the single-string rule to each entry in order; entries without the pattern become
	/// empty strings rather than being dropped, so the result has as many items as l.
	/// </summary>
	public static List<string> GetLastPatternName (List<string> l, string patternStr)
	{
		System.Func<IList<string>,IList<string>> _fun = delegate(IList<string> list) {
			List<string> tempL=new List<string> ();
			foreach (string value in list) {
				int lastIndex = value.LastIndexOf (patternStr);
				string result = string.Empty;
				if (lastIndex != -1) {
					result = value.Substring (lastIndex + 1, value.Length - lastIndex - 1);
				}
				tempL.Add (result);
			}
			return tempL;
		};
		return _fun (l) as List<string>;
	}

	/// <summary>
	/// The cut starts one character after where the last match begins: for "a/b/c.ab" with "/" the
	/// last index is 3, and Substring(4, 8 - 3 - 1) gives "c.ab". No match gives an empty string.
	/// </summary>
	public static string GetLastPatternName (string s, string patternStr)
	{
		string result = string.Empty;
		int lastIndex = s.LastIndexOf (patternStr);
		if (lastIndex != -1) {
			result = s.Substring (lastIndex + 1, s.Length - lastIndex - 1);
		}
		return result;
	}

	public static List<string> GetAllDicStr (string path, bool bSearchChild = false, string searchPattern = "*")
	{
		List<string> files = new List<string> ();
		DirectoryInfo dicInfo = new DirectoryInfo (path);
		DirectoryInfo[] dicInfos = dicInfo.GetDirectories (searchPattern, ((!bSearchChild) ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories));
		for (int i = 0; i < dicInfos.Length; i++) {
			files.Add (dicInfos [i].FullName);
		}
		return files;
	}

	public static List<string> GetAllFilesStr (string dic, bool bSearchChild = false, string searchPattern = "*.*")
	{
		List<string> files = new List<string> ();
		DirectoryInfo _dicInfo = new DirectoryInfo (dic);
		FileInfo[] _files = _dicInfo.GetFiles (searchPattern, ((!bSearchChild) ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories));
		foreach (FileInfo file in _files) {
			// Unity .meta sidecars and Subversion bookkeeping files are skipped, and backslashes
			// become forward slashes so returned paths use one separator on every platform.
			if (file == null || file.FullName.EndsWith (".meta") || file.FullName.EndsWith (".svn-base") || file.FullName.Contains (".svn")) {
				continue;
			}
			files.Add (file.FullName.Replace ("\\", "/"));
		}
		return files;
	}

	public static string GetFileMd5 (string path)
	{
		MemoryStream ms = new MemoryStream ();
		// The whole file is copied into memory one byte at a time before hashing, so memory use
		// grows with file size; FileShare.Read lets other readers keep the file open meanwhile.
		Stream fileStream = File.Open (path, FileMode.Open, FileAccess.Read, FileShare.Read);
		int b = -1;
		while ((b = fileStream.ReadByte ()) != -1) {
			ms.WriteByte ((byte)b);
		}
		MD5 md5Hash = MD5.Create ();
		string result = GetMd5Hash (md5Hash, ms);
		fileStream.Close ();
		fileStream.Dispose ();
		return result;
	}

	public static string GetMd5Hash (MD5 md5Hash, MemoryStream ms)
	{
		// GetBuffer returns the whole internal array, which can be longer than the bytes written,
		// so only the first Length bytes are hashed.
		byte[] hashBytes = md5Hash.ComputeHash (ms.GetBuffer (), 0, (int)ms.Length);
		int i = 0;
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder ();
		// Each MD5 byte becomes two lowercase hex digits, so the 16-byte hash yields a
		// 32-character string.
		while (i < hashBytes.Length) {
			stringBuilder.Append (hashBytes [i].ToString ("x2"));
			i++;
		}
		return stringBuilder.ToString ();
	}

	public static string GetMd5Hash (MD5 md5Hash, FileStream fs)
	{
		byte[] hashBytes = md5Hash.ComputeHash (fs);
		int i = 0;
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder ();
		while (i < hashBytes.Length) {
			stringBuilder.Append (hashBytes [i].ToString ("x2"));
			i++;
		}
		return stringBuilder.ToString ();
	}

	public static void CompressFileLZMA (string inFile, string outFile)
	{
		Encoder coder = new Encoder ();
		FileStream source = new FileStream (inFile, FileMode.Open);
		FileStream dest = new FileStream (outFile, FileMode.Create);
		// The header is the coder properties followed by the uncompressed length as an 8-byte long
		// in the machine's byte order. DecompressFileLZMA reads these back as 5 and 8 bytes, so
		// both methods must change together.
		coder.WriteCoderProperties (dest);
		dest.Write (System.BitConverter.GetBytes (source.Length), 0, 8);
		coder.Code (source, dest, source.Length, -1, null);
		dest.Flush ();
		dest.Close ();
		source.Close ();
	}

	public static void CompressFileLZMA_DelInFile (string inFile)
	{
		// The result is staged beside the input, e.g. prefab.ab goes to prefab.abzip, then moved
		// over the original name; if compression throws, the source has not yet been deleted.
		string outFile = inFile + "zip";
		CompressFileLZMA (inFile, outFile);
		if (File.Exists (inFile)) {
			File.Delete (inFile);
		}
		File.Move (outFile, inFile);
	}

	public static void DecompressFileLZMA (string inFile, string outFile)
	{
		Decoder decoder = new Decoder ();
		FileStream source = new FileStream (inFile, FileMode.Open);
		FileStream dest = new FileStream (outFile, FileMode.Create);
		byte[] properties = new byte[5];
		// Reads back the header written by CompressFileLZMA; the stored length tells the decoder
		// how many output bytes to produce.
		source.Read (properties, 0, 5);
		byte[] fileLengthBytes = new byte[8];
		source.Read (fileLengthBytes, 0, 8);
		long fileLength = System.BitConverter.ToInt64 (fileLengthBytes, 0);
		decoder.SetDecoderProperties (properties);
		decoder.Code (source, dest, source.Length, fileLength, null);
		dest.Flush ();
		dest.Close ();
		source.Close ();
	}

	public static void DecompressFileLZMA_DelInFile (string inFile)
	{
		string outFile = inFile + "zip";
		DecompressFileLZMA (inFile, outFile);
		if (File.Exists (inFile)) {
			File.Delete (inFile);
		}
		File.Move (outFile, inFile);
	}

	public static void DeleteEmptyDir (string path)
	{
		if (!Directory.Exists (path)) {
			return;
		}
		// Post-order: children are pruned first, so a folder whose subfolders were all empty
		// becomes empty itself and is removed in turn.
		string[] directories = Directory.GetDirectories (path);
		string[] subDirs = directories;
		for (int i = 0; i < subDirs.Length; i++) {
			string subDir = subDirs [i];
			DeleteEmptyDir (subDir);
		}
		// The non-recursive Delete throws on a folder that still holds files or subfolders;
		// swallowing that exception is what leaves non-empty folders in place, the starting path
		// included.
		try {
			Directory.Delete (path);
		} catch (System.Exception) {
		}
	}
}
