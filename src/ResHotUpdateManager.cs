/*
 * Keeps the device's asset bundles in step with a remote version manifest. Awake fixes the shared
 * paths for the current platform: the persistent-data copy, the streaming-assets copy, and the
 * remote bundle URL chosen by TEST_SANDBOX. Launch reads the local manifest, from persistent data
 * if present and otherwise from streaming assets, then downloads the remote manifest and fetches
 * every entry the local one lacks, saving each under SD_ROOT. Only when all downloads succeed and
 * at least one was needed is the remote manifest written locally as the new baseline. Init must
 * run before Launch or CheckClientVersion, because the stored callbacks are invoked without null
 * checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class ResHotUpdateManager : MonoBehaviour
{
	public const string CDN_URL_SANDBOX = "http://203.0.113.10/";

	public const string CDN_URL_PRODUCTION = "https://cdn.example/";

	public const string CDN_URL_PRODUCTION_ORIGINAL = "http://origin.example/";

	public const string CDN_IP = "https://cdn.example/";

	public const string CDN_IP_TEST = "";

	public const string PLATFORM_ANDROID = "Android";

	public const string PLATFORM_IOS = "IOS";

	public const string PLATFORM_WINDOWS_EDITOR = "WINDOWS";

	public const string PLATFORM_OSX_EDITOR = "OSX";

	/// <summary>
	/// Set in Awake, so the last instance awakened is the one GetSingleton returns.
	/// </summary>
	public static ResHotUpdateManager Instance;

	/// <summary>
	/// Chooses between the sandbox and production folders. Awake reads it, so a change made
	/// afterwards does not alter CDN_URL or PROJECT_PROPERTIES_URL.
	/// </summary>
	public static bool TEST_SANDBOX;

	public static bool LOAD_FROM_STREAMINGASSETS;

	public string str = string.Empty;

	public static string VERSION_FILE = "AssetBundleVersion.txt";

	public static string ASSETBUNDLE = "AssetBundles";

	public static string PROJECT_PROPERTIES = "project.properties";

	public static string PROJECT_PROPERTIES_URL;

	public string CDN_URL;

	public static string SD_ROOT;

	public static string STREAMING_ASSETS_PATH;

	/// <summary>
	/// Starts at 1 and rises by one for each saved file. With three files, the callback receives
	/// (1,3) before downloading, then (2,3), (3,3) and (4,3).
	/// </summary>
	public int UpdateCompletedCount = 1;

	private byte[] localVersionData;

	/// <summary>
	/// Assigned only when the online manifest downloads without error.
	/// </summary>
	private byte[] onlineVersionData;

	/// <summary>
	/// Launch clears this flag at start, and any single failed download sets it.
	/// </summary>
	private bool downloadFailed;

	public int DownloadFileCount;

	public Action UpdateStart;

	public Action UpdateComplete;

	public Action CheckVersion;

	public ResHotUpdateManager.UpdateProgressDelegate UpdateProgress;

	private string ff1;

	public string DebugStr;

	/// <summary>
	/// On Android in production, SD_ROOT becomes persistentDataPath + "/Android/AssetBundles/" and
	/// CDN_URL becomes the CDN base + "production/Android/AssetBundles/".
	/// </summary>
	private void Awake()
	{
		ResHotUpdateManager.Instance = this;
		ResHotUpdateManager.SD_ROOT = Application.persistentDataPath + ResHotUpdateManager.ASSETBUNDLE_PATH();
		this.CDN_URL = "https://cdn.example/" + this.ENVIRONMENT() + ResHotUpdateManager.ASSETBUNDLE_PATH();
		ResHotUpdateManager.PROJECT_PROPERTIES_URL = "https://cdn.example/" + this.ENVIRONMENT() + "/" + ResHotUpdateManager.PLATFORM();
		ResHotUpdateManager.STREAMING_ASSETS_PATH = Application.streamingAssetsPath + ResHotUpdateManager.ASSETBUNDLE_PATH();
		Debug.Log("hotupdate:" + this.CDN_URL + ",environment:" + this.ENVIRONMENT());
	}

	public static ResHotUpdateManager GetSingleton()
	{
		return ResHotUpdateManager.Instance;
	}

	/// <summary>
	/// Draws up to three red marker labels every GUI pass: one for streaming-assets or sandbox
	/// mode, one when not on the outer network, and one when both debug money flags are set.
	/// </summary>
	private void OnGUI()
	{
		if (ResHotUpdateManager.LOAD_FROM_STREAMINGASSETS || ResHotUpdateManager.TEST_SANDBOX)
		{
			GUIStyle hotUpdateStyle = new GUIStyle();
			hotUpdateStyle.normal.background = null;
			hotUpdateStyle.normal.textColor = new Color(1f, 0f, 0f);
			hotUpdateStyle.fontSize = 16;
			GUI.Label(new Rect(Screen.width / 4, Screen.height / 3, 200f, 30f), "ResHotUpdate", hotUpdateStyle);
		}
		if (!GameDefine.IsOuterNetwork)
		{
			GUIStyle sandboxStyle = new GUIStyle();
			sandboxStyle.normal.background = null;
			sandboxStyle.normal.textColor = new Color(1f, 0f, 0f);
			sandboxStyle.fontSize = 20;
			GUI.Label(new Rect(Screen.width / 2, 0f, 200f, 30f), "IP_SANDBOX", sandboxStyle);
		}
		if (DebugInfoWindow.MoneyInBank && DebugInfoWindow.ShowMoneyTips)
		{
			GUIStyle debugStyle = new GUIStyle();
			debugStyle.normal.background = null;
			debugStyle.normal.textColor = new Color(1f, 0f, 0f);
			debugStyle.fontSize = 30;
			GUI.Label(new Rect(Screen.width / 2, Screen.height / 2, 200f, 30f), "DEBUG", debugStyle);
		}
	}

	public void Init(Action start, Action complete, Action checkVersion, ResHotUpdateManager.UpdateProgressDelegate updateprogress)
	{
		this.UpdateStart = start;
		this.UpdateComplete = complete;
		this.CheckVersion = checkVersion;
		this.UpdateProgress = updateprogress;
	}

	public string ENVIRONMENT()
	{
		return (!ResHotUpdateManager.TEST_SANDBOX) ? "production" : "sandbox";
	}

	/// <summary>
	/// Waits for the properties request, then calls CheckVersion whether or not that request
	/// failed; the response body is not kept.
	/// </summary>
	public IEnumerator CheckClientVersion()
	{
		Debug.Log("检测版本");
		yield return base.StartCoroutine(this.RequesProjectProperties(ResHotUpdateManager.PROJECT_PROPERTIES_URL, ResHotUpdateManager.PROJECT_PROPERTIES));
		this.CheckVersion();
		yield break;
	}

	public IEnumerator Launch()
	{
		this.UpdateStart();
		Debug.Log("-----start update-------");
		this.DebugStr += "header:" + ResHotUpdateManager.PATH_HEADER();
		List<string> localVersionLists = new List<string>();
		this.downloadFailed = false;
		Debug.Log("$$$$$$$$RRR:" + ResHotUpdateManager.SD_ROOT + ResHotUpdateManager.VERSION_FILE);
		// A missing persistent manifest marks a first run. The bundle folder is created, and the
		// baseline manifest is read from the streaming assets instead.
		if (!Utility.FileExists(ResHotUpdateManager.SD_ROOT + ResHotUpdateManager.VERSION_FILE))
		{
			Debug.Log("######### first run");
			this.DebugStr += "\nfirst run:";
			this.CheckDirectory(Application.persistentDataPath + ResHotUpdateManager.ASSETBUNDLE_PATH());
			Debug.Log("assetstreamingPath:" + ResHotUpdateManager.PATH_HEADER() + Application.streamingAssetsPath + ResHotUpdateManager.ASSETBUNDLE_PATH() + ResHotUpdateManager.VERSION_FILE);
			// Yields the enumerator directly; Unity runs a yielded IEnumerator as a nested
			// coroutine and resumes here when it ends.
			yield return this.LoadVersionFilesFromStreamingAssets(ResHotUpdateManager.PATH_HEADER() + Application.streamingAssetsPath + ResHotUpdateManager.ASSETBUNDLE_PATH(), ResHotUpdateManager.VERSION_FILE, localVersionLists);
		}
		else
		{
			this.LoadVersionFilesFromPersistentDataPath(ResHotUpdateManager.SD_ROOT, ResHotUpdateManager.VERSION_FILE, localVersionLists);
			this.DebugStr += "\nalready exist!";
		}
		this.DebugStr += "\n本地长度:" + localVersionLists.Count;
		List<string> OnlineVersionLists = new List<string>();
		yield return base.StartCoroutine(this.LoadOnlineVersionFiles(this.CDN_URL, ResHotUpdateManager.VERSION_FILE));
		// A failed manifest download leaves the data null, so an empty array is used. Splitting ""
		// gives one empty entry, which the loop skips, so nothing is downloaded.
		string data = Encoding.Default.GetString(this.onlineVersionData ?? new byte[0]);
		string[] str = data.Split(new char[]
		{
			'@'
		});
		OnlineVersionLists.AddRange(str);
		this.DebugStr += "\n线上长度" + OnlineVersionLists.Count;
		List<string> DownLoadFileLists = new List<string>();
		string fileData = null;
		int i = 0;
		while (i < OnlineVersionLists.Count)
		{
			fileData = OnlineVersionLists[i];
			// Entries are compared as whole strings, so any change to an entry's text queues its
			// file. The queued name is the text before the first '+'; for example, an online entry
			// "ui/main+abc" that is absent locally queues "ui/main".
			if (fileData != string.Empty && !localVersionLists.Contains(fileData))
			{
				DownLoadFileLists.Add(fileData.Split(new char[]
				{
					'+'
				})[0]);
				this.DebugStr += "\n" + fileData.Split(new char[]
				{
					'+'
				})[0];
			}
			i++;
		}
		int length = DownLoadFileLists.Count;
		this.DownloadFileCount = length;
		Debug.Log("更新文件数量:" + length);
		this.DebugStr += "\n更新文件数量:" + length;
		i = 0;
		while (i < length)
		{
			Debug.Log("############## new file:" + DownLoadFileLists[i]);
			i++;
		}
		this.UpdateLoadingUI();
		i = 0;
		while (i < length)
		{
			Debug.Log("更新new:" + DownLoadFileLists[i]);
			// Downloads run one at a time, each finishing before the next one starts.
			yield return this.DownloadFile(this.CDN_URL, DownLoadFileLists[i]);
			i++;
		}
		// Because the manifest is replaced only after a fully successful pass, the failed entries
		// still differ from the local list at the next comparison.
		if (this.downloadFailed)
		{
			Debug.LogError("下载失败，版本文件未同步");
		}
		else if (length != 0)
		{
			Debug.Log("下载完成");
			this.OverrideVersionFile(this.onlineVersionData);
			Debug.Log("同步版本文件OK");
		}
		else
		{
			Debug.Log("没有可更新的文件");
		}
		Debug.Log("##更新流程结束##");
		// Reached on every branch, including a failed download pass.
		this.UpdateComplete();
		yield break;
	}

	private void Start()
	{
	}

	public void UpdateLoadingUI()
	{
		this.UpdateProgress(this.UpdateCompletedCount, this.DownloadFileCount);
	}

	/// <summary>
	/// Copies one manifest entry's file from streaming assets into the persistent bundle folder,
	/// creating its subfolder first. For "ui/main+abc" it reads "ui/main" and ensures the folder
	/// "ui" exists. An existing persistent copy is left untouched, and a read error is only logged.
	/// </summary>
	public IEnumerator CopyLocalFilesToPersistent(string file)
	{
		string fileName = file.Split(new char[]
		{
			'+'
		})[0];
		string filePath = ResHotUpdateManager.PATH_HEADER() + Application.streamingAssetsPath + ResHotUpdateManager.ASSETBUNDLE_PATH() + fileName;
		int pos = fileName.LastIndexOf('/');
		string path = (pos == -1) ? string.Empty : fileName.Substring(0, pos);
		string directory = Application.persistentDataPath + ResHotUpdateManager.ASSETBUNDLE_PATH() + path;
		if (!Directory.Exists(directory))
		{
			Directory.CreateDirectory(directory);
		}
		using (WWW www = new WWW(filePath))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError(www.error);
			}
			else
			{
				FileInfo fileInfo = new FileInfo(Application.persistentDataPath + ResHotUpdateManager.ASSETBUNDLE_PATH() + fileName);
				if (!fileInfo.Exists)
				{
					FileStream stream = fileInfo.Create();
					stream.Write(www.bytes, 0, www.bytes.Length);
					stream.Flush();
					stream.Close();
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Returns "/Android/AssetBundles/" on Android. On an unlisted platform PLATFORM() is empty,
	/// which gives "//AssetBundles/".
	/// </summary>
	public static string ASSETBUNDLE_PATH()
	{
		return "/" + ResHotUpdateManager.PLATFORM() + "/" + ResHotUpdateManager.ASSETBUNDLE + "/";
	}

	/// <summary>
	/// The Windows editor maps to the Android folder and the macOS editor to the iOS folder. Any
	/// other platform gets an empty string.
	/// </summary>
	public static string PLATFORM()
	{
		switch (Application.platform)
		{
		case RuntimePlatform.WindowsEditor:
		case RuntimePlatform.Android:
			return ResHotUpdateManager.PLATFORM_ANDROID;
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.OSXEditor:
			return ResHotUpdateManager.PLATFORM_IOS;
		default:
			return string.Empty;
		}
	}

	public static string PATH_HEADER()
	{
		switch (Application.platform)
		{
		case RuntimePlatform.WindowsEditor:
			return "file://";
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.OSXEditor:
			return "file://";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// FileInfo.Create truncates an existing file, so the whole local manifest is replaced by the
	/// given bytes. The SD_ROOT folder must already exist.
	/// </summary>
	public void OverrideVersionFile(byte[] data)
	{
		FileInfo fileInfo = new FileInfo(ResHotUpdateManager.SD_ROOT + ResHotUpdateManager.VERSION_FILE);
		Stream stream = fileInfo.Create();
		stream.Write(data, 0, data.Length);
		stream.Close();
		stream.Dispose();
	}

	public void CheckDirectory(string path)
	{
		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
	}

	public IEnumerator DownloadFile(string url, string filename)
	{
		Debug.Log("UDownloadFile URL:" + this.CDN_URL + filename);
		// A name that resolves outside SD_ROOT is rejected before any request is made and does not
		// set downloadFailed.
		if (!ResHotUpdateManager.IsInsideFolder(ResHotUpdateManager.SD_ROOT, ResHotUpdateManager.SD_ROOT + filename))
		{
			Debug.LogError("url:" + url + ",name:" + filename + ",invalid file name");
			yield break;
		}
		using (WWW www = new WWW(url + filename))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError("url:" + url + ",name:" + filename + "," + www.error);
				this.downloadFailed = true;
			}
			else
			{
				byte[] data = www.bytes;
				Debug.Log("#filename:" + filename + ",length:" + data.Length);
				FileInfo file = new FileInfo(ResHotUpdateManager.SD_ROOT + filename);
				// Takes the parent folder up to the last '/' and creates it first, because entries
				// may name nested paths.
				string directory = ResHotUpdateManager.SD_ROOT + filename;
				directory = directory.Substring(0, directory.LastIndexOf("/"));
				this.CheckDirectory(directory);
				Stream stream = file.Create();
				stream.Write(data, 0, data.Length);
				stream.Close();
				stream.Dispose();
				Debug.Log("download finished######### " + filename);
				// Progress advances only for files that were saved successfully.
				this.UpdateCompletedCount++;
				this.UpdateLoadingUI();
			}
		}
		yield break;
	}

	/// <summary>
	/// Resolves both paths to absolute form and requires the path to start with baseDir plus a
	/// trailing separator. A name like "../x" therefore fails, and a sibling folder sharing the
	/// prefix, such as "AssetBundles2", does not match. The comparison is ordinal, so a difference
	/// in case also fails.
	/// </summary>
	private static bool IsInsideFolder(string baseDir, string path)
	{
		string root = Path.GetFullPath(baseDir);
		if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
		{
			root += Path.DirectorySeparatorChar;
		}
		string full = Path.GetFullPath(path);
		return full.StartsWith(root, StringComparison.Ordinal);
	}

	/// <summary>
	/// Reads the manifest synchronously and splits it on '@'. A trailing '@' yields an empty final
	/// entry, which Launch skips.
	/// </summary>
	public void LoadVersionFilesFromPersistentDataPath(string path, string fileName, List<string> list)
	{
		byte[] bytes = File.ReadAllBytes(path + "/" + fileName);
		string data = Encoding.Default.GetString(bytes);
		string[] array = data.Split(new char[]
		{
			'@'
		});
		list.AddRange(array);
	}

	/// <summary>
	/// On error the list stays empty, so Launch queues every non-empty online entry.
	/// </summary>
	public IEnumerator LoadVersionFilesFromStreamingAssets(string url, string fileName, List<string> list)
	{
		Debug.Log("!!!!!StreamingAsset:" + url + fileName);
		using (WWW www = new WWW(url + fileName))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError(www.error);
			}
			else
			{
				this.localVersionData = www.bytes;
				string text = Encoding.Default.GetString(this.localVersionData);
				string[] splitData = text.Split(new char[]
				{
					'@'
				});
				list.AddRange(splitData);
			}
		}
		yield break;
	}

	public IEnumerator LoadOnlineVersionFiles(string url, string fileName)
	{
		Debug.Log("online:" + url + ",fileName:" + fileName);
		using (WWW www = new WWW(url + fileName))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError(www.error);
			}
			else
			{
				this.onlineVersionData = www.bytes;
			}
		}
		yield break;
	}

	/// <summary>
	/// Only logs a request error; the downloaded content is discarded.
	/// </summary>
	public IEnumerator RequesProjectProperties(string url, string file)
	{
		using (WWW www = new WWW(url + "/" + file))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError(www.error);
			}
		}
		yield break;
	}

	/// <summary>
	/// Receives UpdateCompletedCount as progress and DownloadFileCount as total.
	/// </summary>
	public delegate void UpdateProgressDelegate(int progress, int total);
}
