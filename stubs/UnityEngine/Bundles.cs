// Stand-in for the Unity engine: AssetBundle (a zip file), WWW (downloads from the folder EngineHost.downloadServerPath) and Caching.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace UnityEngine {
	public class AssetBundleRequest : AsyncOperation {
		readonly Object m_asset;

		internal AssetBundleRequest(Object asset) {
			m_asset = asset;
		}

		public Object asset { get { return m_asset; } }
	}

	/// <summary>The zip's entries are the assets, found by entry path or file name, with or without extension.</summary>
	public class AssetBundle : Object {
		readonly Dictionary<string, string> m_names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, byte[]> m_entries = new Dictionary<string, byte[]>();
		readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();
		/// <summary>The cached files of the bundles that are loaded and not yet unloaded.</summary>
		internal static readonly HashSet<string> s_open = new HashSet<string>();
		internal string m_file;

		/// <summary>Null when the bytes are not a zip.</summary>
		internal static AssetBundle FromZip(byte[] data) {
			AssetBundle b = new AssetBundle();
			try {
				using (ZipFile zip = new ZipFile(new MemoryStream(data))) {
					foreach (ZipEntry e in zip) {
						if (!e.IsFile)
							continue;
						using (Stream s = zip.GetInputStream(e)) {
							MemoryStream m = new MemoryStream();
							s.CopyTo(m);
							b.m_entries[e.Name] = m.ToArray();
						}
						string file = Path.GetFileName(e.Name);
						foreach (string key in new[] { e.Name, Path.ChangeExtension(e.Name, null), file, Path.GetFileNameWithoutExtension(file) })
							b.m_names.TryAdd(key, e.Name);
					}
				}
			} catch (ZipException) {
				return null;
			}
			return b;
		}

		public bool Contains(string name) {
			return m_names.ContainsKey(name);
		}

		/// <summary>Images give Texture2D, sounds AudioClip, other entries TextAsset; null when absent or not of type t.</summary>
		public Object Load(string name, Type type) {
			string entry;
			if (!m_names.TryGetValue(name, out entry))
				return null;
			Object asset;
			if (!m_loaded.TryGetValue(entry, out asset) || asset == null) {
				asset = AssetFile.Make(Path.GetFileNameWithoutExtension(entry), Path.GetExtension(entry), m_entries[entry]);
				m_loaded[entry] = asset;
			}
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
		}

		public AssetBundleRequest LoadAsync(string name, Type type) {
			return new AssetBundleRequest(Load(name, type));
		}

		/// <summary>Frees the bundle's data; with true the assets loaded from it are destroyed too.</summary>
		public void Unload(bool unloadAllLoadedObjects) {
			if (unloadAllLoadedObjects) {
				foreach (Object o in m_loaded.Values)
					if (o != null)
						Destroy(o);
			}
			m_loaded.Clear();
			m_names.Clear();
			m_entries.Clear();
			s_open.Remove(m_file);
		}
	}

	public static class Caching {
		public static bool ready { get { return true; } }

		internal static string PathFor(string url, int version) {
			string hash = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url)));
			return Path.Combine(EngineHost.persistentDataPath, "UnityCache", hash + "_" + version);
		}

		public static bool IsVersionCached(string url, int version) {
			return File.Exists(PathFor(url, version));
		}
	}

	/// <summary>The URL's path (scheme and host dropped) is a file under EngineHost.downloadServerPath. Data is there at once;
	/// isDone and progress turn to true and 1 on the frame after the request.</summary>
	public class WWW : AsyncOperation, IDisposable {
		byte[] m_bytes;
		AssetBundle m_bundle;

		/// <summary>A GET: the file at the URL's path; a folder there answers with no data; else 404.</summary>
		public WWW(string url) {
			string file = ServerFile(url);
			if (File.Exists(file))
				m_bytes = File.ReadAllBytes(file);
			else if (!Directory.Exists(file))
				error = "404 Not Found";
		}

		WWW() { }

		public string error { get; private set; }
		public byte[] bytes { get { return m_bytes ?? new byte[0]; } }
		public AssetBundle assetBundle { get { return m_bundle; } }

		static string ServerFile(string url) {
			Uri uri;
			string path = Uri.TryCreate(url, UriKind.Absolute, out uri) ? Uri.UnescapeDataString(uri.AbsolutePath) : url;
			return Path.Combine(EngineHost.downloadServerPath, path.TrimStart('/'));
		}

		/// <summary>Takes the bundle from the cache when this version is there, else downloads it and caches it. While the
		/// same bundle is still loaded, assetBundle is null with no error, as Unity refuses to load it twice.</summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) {
			WWW www = new WWW();
			string cached = Caching.PathFor(url, version);
			bool fromCache = File.Exists(cached);
			string file = fromCache ? cached : ServerFile(url);
			if (!File.Exists(file)) {
				www.error = "404 Not Found";
				return www;
			}
			www.m_bytes = File.ReadAllBytes(file);
			www.m_bundle = AssetBundle.FromZip(www.m_bytes);
			if (www.m_bundle == null) {
				www.error = "Cannot load AssetBundle: " + url + " is not a valid bundle";
				return www;
			}
			if (!fromCache) {
				Directory.CreateDirectory(Path.GetDirectoryName(cached));
				File.WriteAllBytes(cached, www.m_bytes);
			}
			if (!AssetBundle.s_open.Add(cached))
				www.m_bundle = null;
			else
				www.m_bundle.m_file = cached;
			return www;
		}

		public void Dispose() {
			m_bytes = null;
		}
	}
}
