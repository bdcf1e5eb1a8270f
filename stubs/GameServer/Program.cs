// Stand-in for the game server: the console program. It listens on 127.0.0.1 at the port of
// Assets/Resources/ClientConfig/IpConfig.txt (a port given on the command line overrides it; a second
// argument runs the marches' clock so many times faster) and runs until it is killed or its standard
// input closes.
using System;
using System.IO;

namespace GameServerStandIn
{
	public class Program
	{
		public static void Main(string[] args)
		{
			int port = ReadConfigPort();
			if (args.Length > 0)
			{
				port = int.Parse(args[0]);
			}
			GameServer server = new GameServer(port, args.Length > 1 ? float.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
			server.Start();
			Console.WriteLine("GameServer stand-in listening on 127.0.0.1:" + server.Port);
			if (StdinIsDevNull())
			{
				// started in the background with no input: run until killed
				System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
			}
			Console.In.ReadToEnd();
			server.Stop();
		}

		/// <summary>
		/// Port of ClientConfig/IpConfig.txt (key=value or "key value" lines, # starts a comment),
		/// found by walking up from the current directory; 7100 when there is none.
		/// </summary>
		static int ReadConfigPort()
		{
			string path = FindIpConfig();
			if (path == null)
			{
				Console.WriteLine("IpConfig.txt not found, using port 7100");
				return 7100;
			}
			int port = 7100;
			foreach (string raw in File.ReadAllLines(path))
			{
				string line = raw;
				int hash = line.IndexOf('#');
				if (hash >= 0)
				{
					line = line.Substring(0, hash);
				}
				line = line.Trim();
				int sep = line.IndexOfAny(new char[] { '=', ' ', '\t' });
				if (sep <= 0)
				{
					continue;
				}
				string key = line.Substring(0, sep).Trim();
				string value = line.Substring(sep + 1).Trim();
				if (key == "Port")
				{
					port = int.Parse(value);
				}
				else if (key == "Ip" && value != "127.0.0.1")
				{
					Console.WriteLine("IpConfig Ip is " + value + "; the stand-in binds 127.0.0.1 only");
				}
			}
			Console.WriteLine("config " + path);
			return port;
		}

		static string FindIpConfig()
		{
			DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory());
			while (dir != null)
			{
				string path = Path.Combine(dir.FullName, "Assets", "Resources", "ClientConfig", "IpConfig.txt");
				if (File.Exists(path))
				{
					return path;
				}
				dir = dir.Parent;
			}
			return null;
		}

		static bool StdinIsDevNull()
		{
			try
			{
				FileSystemInfo stdin = new FileInfo("/proc/self/fd/0");
				return stdin.LinkTarget == "/dev/null";
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
