// Stand-in for the Unity engine's WWW download (namespace UnityEngine). http(s) goes through .NET's
// HttpClient, file:// and plain paths are read from disk. The environment variable WWW_URL_MAP maps URL
// prefixes to others, as a hosts file would: "from=to", several joined by ';'.
using System;
using System.IO;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private static readonly System.Net.Http.HttpClient sHttp = new System.Net.Http.HttpClient();

		public string url;
		public byte[] bytes;
		public string error;
		private Task mTask;

		public WWW(string url)
		{
			this.url = url;
			mTask = Task.Run(() => Load(Map(url)));
		}

		public bool isDone
		{
			get { return mTask.IsCompleted; }
		}

		private static string Map(string url)
		{
			string map = Environment.GetEnvironmentVariable("WWW_URL_MAP");
			foreach (string entry in (map ?? string.Empty).Split(';'))
			{
				int split = entry.IndexOf('=');
				if (split > 0 && url.StartsWith(entry.Substring(0, split), StringComparison.Ordinal))
				{
					return entry.Substring(split + 1) + url.Substring(split);
				}
			}
			return url;
		}

		private async Task Load(string location)
		{
			try
			{
				if (location.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || location.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					bytes = await sHttp.GetByteArrayAsync(location);
				}
				else
				{
					bytes = File.ReadAllBytes(location.StartsWith("file://", StringComparison.Ordinal) ? location.Substring(7) : location);
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public void Dispose()
		{
		}
	}
}
