// Stand-in for the Unity engine: AudioClip, TextAsset, and the reading of asset files (Resources, asset bundles).
using System.IO;
using System.Text;

namespace UnityEngine {
	public class AudioClip : Object {
		public int samples { get; private set; }
		public int frequency { get; private set; }
		/// <summary>Seconds; 0 when the file's header could not be read.</summary>
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			AudioClip c = new AudioClip();
			c.name = name;
			c.samples = lengthSamples;
			c.frequency = frequency;
			return c;
		}

		/// <summary>Reads sample count and rate from a WAV or Ogg Vorbis file.</summary>
		internal static AudioClip FromFile(string name, byte[] d) {
			AudioClip c = Create(name, 0, 0, 0, false);
			if (d.Length >= 12 && Encoding.ASCII.GetString(d, 0, 4) == "RIFF" && Encoding.ASCII.GetString(d, 8, 4) == "WAVE") {
				int blockAlign = 0;
				for (int i = 12; i + 8 <= d.Length; i += 8 + ((System.BitConverter.ToInt32(d, i + 4) + 1) & ~1)) {
					string id = Encoding.ASCII.GetString(d, i, 4);
					if (id == "fmt " && i + 22 <= d.Length) {
						c.frequency = System.BitConverter.ToInt32(d, i + 12);
						blockAlign = System.BitConverter.ToInt16(d, i + 20);
					} else if (id == "data" && blockAlign > 0) {
						c.samples = System.BitConverter.ToInt32(d, i + 4) / blockAlign;
						break;
					}
				}
			} else if (d.Length >= 40 && Encoding.ASCII.GetString(d, 0, 4) == "OggS") {
				// Vorbis identification header follows the first page's segment table; the last page holds the sample count.
				int p = 27 + d[26];
				if (p + 16 <= d.Length && Encoding.ASCII.GetString(d, p + 1, 6) == "vorbis") {
					c.frequency = System.BitConverter.ToInt32(d, p + 12);
					int last = d.Length - 14;
					while (last > 0 && Encoding.ASCII.GetString(d, last, 4) != "OggS")
						last--;
					c.samples = (int)System.BitConverter.ToInt64(d, last + 6);
				}
			}
			return c;
		}
	}

	public class TextAsset : Object {
		readonly byte[] m_bytes;

		internal TextAsset(string name, byte[] bytes) {
			this.name = name;
			m_bytes = bytes;
		}

		public string text { get { return new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true).ReadToEnd(); } }
	}

	/// <summary>Makes an asset from a file's bytes by its extension: images give Texture2D, text files TextAsset, sound AudioClip.</summary>
	internal static class AssetFile {
		internal static bool IsAsset(string ext) {
			switch (ext.ToLowerInvariant()) {
				case ".png": case ".jpg": case ".jpeg":
				case ".txt": case ".bytes": case ".csv": case ".json": case ".xml":
				case ".wav": case ".ogg":
					return true;
			}
			return false;
		}

		internal static Object Make(string name, string ext, byte[] data) {
			switch (ext.ToLowerInvariant()) {
				case ".png": case ".jpg": case ".jpeg":
					Texture2D t = new Texture2D(2, 2, TextureFormat.ARGB32, false);
					t.name = name;
					return t.LoadImage(data) ? t : null;
				case ".wav": case ".ogg":
					return AudioClip.FromFile(name, data);
				default:
					return new TextAsset(name, data);
			}
		}
	}
}
