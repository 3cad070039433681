// Stand-in for the Unity engine: Texture, Texture2D, Cubemap, TextureFormat (nothing is drawn; sizes and bytes are kept).
namespace UnityEngine {
	public enum TextureFormat {
		RGB24 = 3,
		ARGB32 = 5,
		DXT1 = 10,
		DXT5 = 12,
		PVRTC_RGBA4 = 33,
	}

	public class Texture : Object {
		internal int m_width;
		internal int m_height;

		public virtual int width { get { return m_width; } }
		public virtual int height { get { return m_height; } }
	}

	public class Texture2D : Texture {
		byte[] m_data;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			m_width = width;
			m_height = height;
			this.format = format;
		}

		public TextureFormat format { get; private set; }

		/// <summary>Takes a PNG or JPEG file: the texture gets the image's size and keeps its bytes. False for anything else.</summary>
		public bool LoadImage(byte[] data) {
			int w, h;
			if (!ImageSize(data, out w, out h))
				return false;
			m_width = w;
			m_height = h;
			m_data = (byte[])data.Clone();
			format = data[0] == 0x89 ? TextureFormat.ARGB32 : TextureFormat.RGB24;
			return true;
		}

		/// <summary>Marks the texture as block-compressed (DXT5 with alpha, else DXT1); the kept image is unchanged.</summary>
		public void Compress(bool highQuality) {
			format = format == TextureFormat.RGB24 || format == TextureFormat.DXT1 ? TextureFormat.DXT1 : TextureFormat.DXT5;
		}

		static int BigEndian(byte[] d, int i, int n) {
			int v = 0;
			for (int k = 0; k < n; k++)
				v = (v << 8) | d[i + k];
			return v;
		}

		internal static bool ImageSize(byte[] d, out int w, out int h) {
			w = h = 0;
			if (d == null)
				return false;
			byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (d.Length >= 24 && System.MemoryExtensions.SequenceEqual(new System.ReadOnlySpan<byte>(d, 0, 8), png)) {
				w = BigEndian(d, 16, 4);
				h = BigEndian(d, 20, 4);
				return w > 0 && h > 0;
			}
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8)
				return false;
			// JPEG: walk the segments up to a start-of-frame marker (C0-CF except C4, C8, CC).
			int i = 2;
			while (i + 9 < d.Length && d[i] == 0xFF) {
				byte m = d[i + 1];
				if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) {
					h = BigEndian(d, i + 5, 2);
					w = BigEndian(d, i + 7, 2);
					return w > 0 && h > 0;
				}
				i += 2 + BigEndian(d, i + 2, 2);
			}
			return false;
		}
	}

	public class Cubemap : Texture {
	}
}
