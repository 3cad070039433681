// Stand-in for the Unity engine: Resources and ResourceRequest (the Resources folder is EngineHost.resourcesPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class ResourceRequest : AsyncOperation {
		readonly Object m_asset;

		internal ResourceRequest(Object asset) {
			m_asset = asset;
		}

		public Object asset { get { return m_asset; } }
	}

	public static class Resources {
		// Loaded assets by file; Load gives the same object again until it is unloaded.
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		/// <summary>Path "a/b" is the file "a/b.&lt;ext&gt;" in the Resources folder; null when absent or not of type t.</summary>
		public static Object Load(string path, Type t) {
			string full = Path.Combine(EngineHost.resourcesPath, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
				return null;
			string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files) {
				string ext = Path.GetExtension(file);
				if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(full) || !AssetFile.IsAsset(ext))
					continue;
				Object asset;
				if (!s_loaded.TryGetValue(file, out asset) || asset == null) {
					asset = AssetFile.Make(Path.GetFileName(full), ext, File.ReadAllBytes(file));
					if (asset == null)
						continue;
					s_loaded[file] = asset;
				}
				if (t.IsInstanceOfType(asset))
					return asset;
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path, typeof(T)) as T;
		}

		public static ResourceRequest LoadAsync(string path) {
			return new ResourceRequest(Load(path, typeof(Object)));
		}

		public static void UnloadAsset(Object assetToUnload) {
			foreach (KeyValuePair<string, Object> e in s_loaded) {
				if (ReferenceEquals(e.Value, assetToUnload)) {
					s_loaded.Remove(e.Key);
					break;
				}
			}
		}

		/// <summary>Drops the loaded assets nothing else refers to any more.</summary>
		public static AsyncOperation UnloadUnusedAssets() {
			List<KeyValuePair<string, WeakReference>> weak = Weaken();
			GC.Collect();
			GC.WaitForPendingFinalizers();
			foreach (KeyValuePair<string, WeakReference> e in weak) {
				Object o = e.Value.Target as Object;
				if (o != null)
					s_loaded[e.Key] = o;
			}
			return new AsyncOperation();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static List<KeyValuePair<string, WeakReference>> Weaken() {
			List<KeyValuePair<string, WeakReference>> weak = new List<KeyValuePair<string, WeakReference>>();
			foreach (KeyValuePair<string, Object> e in s_loaded)
				weak.Add(new KeyValuePair<string, WeakReference>(e.Key, new WeakReference(e.Value)));
			s_loaded.Clear();
			return weak;
		}
	}
}
