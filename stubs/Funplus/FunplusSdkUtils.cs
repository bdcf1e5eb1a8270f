// Stand-in for Funplus.FunplusSdkUtils (the publisher's SDK device helper): the device facts of this machine, as
// strings; memory in megabytes, the screen from the Unity stand-in's Screen.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace Funplus
{
	public class FunplusSdkUtils
	{
		private static readonly FunplusSdkUtils _instance = new FunplusSdkUtils();

		public static FunplusSdkUtils GetIntance()
		{
			return _instance;
		}

		public string GetTotalMemory()
		{
			return (GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)).ToString();
		}

		/// <summary>
		/// MemAvailable of /proc/meminfo where the machine has it, otherwise what the runtime's last collection saw free.
		/// </summary>
		public string GetAvailableMemory()
		{
			if (File.Exists("/proc/meminfo"))
			{
				foreach (string line in File.ReadLines("/proc/meminfo"))
				{
					if (line.StartsWith("MemAvailable:"))
					{
						return (long.Parse(line.Substring(13).Trim().Split(' ')[0]) / 1024).ToString();
					}
				}
			}
			GCMemoryInfo info = GC.GetGCMemoryInfo();
			return ((info.TotalAvailableMemoryBytes - info.MemoryLoadBytes) / (1024 * 1024)).ToString();
		}

		public string GetDeviceName()
		{
			return Environment.MachineName;
		}

		public string GetOsName()
		{
			if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				return "Windows";
			}
			if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
			{
				return "macOS";
			}
			return "Linux";
		}

		public string GetOsVersion()
		{
			return Environment.OSVersion.Version.ToString();
		}

		public string GetCountry()
		{
			return RegionInfo.CurrentRegion.TwoLetterISORegionName;
		}

		/// <summary>
		/// No screen is attached, so the density is the baseline of 1.
		/// </summary>
		public string GetScreenDensity()
		{
			return "1";
		}

		public string GetDisplayWidth()
		{
			return UnityEngine.Screen.width.ToString();
		}

		public string GetDisplayHeight()
		{
			return UnityEngine.Screen.height.ToString();
		}
	}
}
