// Stands in for the cloud-save service: it holds one remote copy of the save, kept in a folder on
// this machine (the UNITY_CLOUD_PATH environment variable, else a folder next to persistentDataPath).
using System;
using System.IO;
using UnityEngine;

namespace Cloud
{
	/// <summary>
	/// The one remote copy of the save.
	/// </summary>
	public static class CloudStorage
	{
		static string FilePath {
			get {
				string folder = Environment.GetEnvironmentVariable("UNITY_CLOUD_PATH");
				if (string.IsNullOrEmpty(folder))
					folder = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar) + "-cloud";
				return Path.Combine(folder, "save");
			}
		}

		/// <summary>
		/// The remote copy, or null when there is none.
		/// </summary>
		public static byte[] Load() {
			string path = FilePath;
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		/// <summary>
		/// Replaces the remote copy.
		/// </summary>
		public static void Save(byte[] bytes) {
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, bytes);
		}
	}
}
