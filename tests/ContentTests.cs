/*
 * Writes PNG headers into the host's resources, persistent-data and download-server folders. It
 * then checks DLCController's downloads and queue, TexturesLoader filling material properties from
 * a downloaded bundle or from resources, and WeaponPrerenderLoader's preview cache. Bundle asks
 * the controller for its private URL through reflection, so the zip lands where the controller
 * fetches from. Tests run frames between steps so downloads and loads can finish.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>DLC bundles, texture loading and weapon previews.</summary>
public class ContentTests : GameTest {
	/// <summary>The head of a PNG of the given size (all an image needs to load in the stand-in).</summary>
	static byte[] Png(int size) {
		// The size goes in the low byte of the four-byte width and height fields at offsets 16 and
		// 20, where ImageSize reads them. Only sizes from 1 to 255 fit.
		return new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, (byte)size, 0, 0, 0, (byte)size, 8, 6, 0, 0, 0 };
	}

	static void Resource(string name, int size) {
		File.WriteAllBytes(Path.Combine(EngineHost.resourcesPath, name + ".png"), Png(size));
	}

	/// <summary>Puts a bundle of the given PNG entries on the download server, at the path of the controller's URL.</summary>
	static void Bundle(string name, int size, params string[] textures) {
		// GetURL is private and static, so it is invoked with a null target. The path part of the
		// URL becomes the file's place under downloadServerPath.
		string url = (string)typeof(DLCController).GetMethod("GetURL", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { name });
		string file = Path.Combine(EngineHost.downloadServerPath, new Uri(url).AbsolutePath.TrimStart('/'));
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		// Each texture name becomes an entry of that name plus ".png", and every entry holds the
		// same header.
		using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
			foreach (string t in textures)
				using (Stream s = zip.CreateEntry(t + ".png").Open())
					s.Write(Png(size));
	}

	class ProgressProbe : MonoBehaviour {
		public float seen;
		/// <summary>
		/// Keeps the highest progress seen in any frame, so the test can check for 100 after the
		/// download has ended.
		/// </summary>
		void Update() { seen = Mathf.Max(seen, DLCController.GetDownloadProgress()); }
	}

	static ProgressProbe Dlc() {
		GameObject go = new GameObject("DLC");
		go.AddComponent<DLCController>();
		ProgressProbe probe = go.AddComponent<ProgressProbe>();
		Frames(1);
		return probe;
	}

	[Fact]
	public void Dlc_DownloadsABundleThenLoadsAndUnloadsIt() {
		Bundle("weapons/M4A1", 4, "m4a1_diffuse");
		ProgressProbe probe = Dlc();
		Assert.False(DLCController.IsDownloaded("weapons/M4A1"));
		Assert.Null(DLCController.GetAssetBundle("weapons/M4A1"));

		DLCController.StartDownload("weapons/M4A1");
		Assert.True(DLCController.IsDownloading());
		Assert.Equal("weapons/M4A1", DLCController.GetDownloadName());
		// Two frames finish the download, and progress reaches 100 along the way.
		Frames(2);
		Assert.Equal(100f, probe.seen);
		Assert.False(DLCController.IsDownloading());
		Assert.True(DLCController.IsDownloaded("weapons/M4A1"));

		AssetBundle bundle = DLCController.GetAssetBundle("weapons/M4A1");
		Assert.True(bundle.Contains("m4a1_diffuse"));
		// The same bundle comes back until it is unloaded, and a new object comes back after that.
		// Starting a bundle that is already downloaded again leaves nothing running after two
		// frames.
		Assert.Same(bundle, DLCController.GetAssetBundle("weapons/M4A1"));
		DLCController.UnloadAssetBundle("weapons/M4A1");
		Assert.NotSame(bundle, DLCController.GetAssetBundle("weapons/M4A1"));
		DLCController.StartDownload("weapons/M4A1");
		Frames(2);
		Assert.False(DLCController.IsDownloading());
	}

	[Fact]
	public void Dlc_QueuedDownloadsRunOneAtATimeAndAFailedOneFreesTheQueue() {
		Bundle("weapons/AK47", 4, "ak47_diffuse");
		Bundle("weapons/UZI", 4, "uzi_diffuse");
		Dlc();
		// No bundle exists for AA12, so its download fails within one frame and the queue moves on
		// to AK47.
		DLCController.StartDownload(new[] { "weapons/AA12", "weapons/AK47" });
		Assert.Equal("weapons/AA12", DLCController.GetDownloadName());
		Frames(1);
		Assert.False(DLCController.IsDownloaded("weapons/AA12"));
		Assert.Equal("weapons/AK47", DLCController.GetDownloadName());
		Frames(1);
		Assert.False(DLCController.IsDownloading());

		// DownloadAll also fetches UZI, whose bundle is on the server, within 30 frames.
		DLCController.DownloadAll();
		Frames(30);
		Assert.True(DLCController.IsDownloaded("weapons/UZI"));
		Assert.False(DLCController.IsDownloading());
	}

	TexturesLoader Loader(Material material, bool loadOnAwake, params string[] propertyTexture) {
		GameObject go = new GameObject("Weapon");
		go.SetActive(false);
		TexturesLoader loader = go.AddComponent<TexturesLoader>();
		// The arguments are read as pairs of property name and texture name; an odd count would
		// index past the end.
		for (int i = 0; i < propertyTexture.Length; i += 2)
			loader.shaderProperties.Add(new ShaderPropertyTextureStruct { property = propertyTexture[i], texture = propertyTexture[i + 1] });
		loader.myMaterial = material;
		loader.loadOnAwake = loadOnAwake;
		go.SetActive(true);
		Frames(1);
		return loader;
	}

	[Fact]
	public void Textures_LoadFromTheDownloadedBundleElseResourcesAndUnload() {
		Bundle("weapons/M4A1", 8, "m4a1_diffuse");
		Bundle("weapons/Scar", 16, "scarh_diffuse");
		Resource("m4a1_diffuse", 2);
		Resource("sky", 3);
		Dlc();
		DLCController.StartDownload(new[] { "weapons/M4A1", "weapons/Scar" });
		Frames(3);
		Material mat = new GameObject("R").AddComponent<MeshRenderer>().material;

		// Trace: m4a1_diffuse comes from the bundle with width 8 rather than from resources with
		// width 2. scarh_diffuse comes from the Scar bundle with width 16, and sky comes from
		// resources with width 3 as a Cubemap.
		TexturesLoader loader = Loader(mat, true, "_MainTex", "m4a1_diffuse", "_Scar", "scarh_diffuse", "_Cube", "sky");
		Assert.True(loader.isLoaded);
		Assert.Equal(new[] { 8, 16, 3 }, new[] { "_MainTex", "_Scar", "_Cube" }.Select(p => mat.GetTexture(p).width));
		Assert.Equal(new[] { typeof(Texture2D), typeof(Texture2D), typeof(Cubemap) }, loader.textures.Select(t => t.myType));

		loader.UnloadTextures();
		Assert.False(loader.isLoaded);
		Assert.Null(mat.GetTexture("_MainTex"));
		// Loading again takes more than one frame: _MainTex is still empty after the first frame
		// and set after three more.
		loader.LoadTextures(true);
		Frames(1);
		Assert.Null(mat.GetTexture("_MainTex"));
		Frames(3);
		Assert.Equal(8, mat.GetTexture("_MainTex").width);
		Assert.Equal(3, mat.GetTexture("_Cube").width);

		// With loadOnAwake false, activation leaves the textures unloaded.
		Assert.False(Loader(mat, false, "_Other", "sky").isLoaded);
	}

	[Fact]
	public void WeaponPreviews_PngFromPersistentDataElseResourcesCachedRefreshedAndDestroyed() {
		Scenes.BuildLevel();
		GameObject nGui = GameObject.Find("NGUI_Game");
		WeaponPrerenderLoader loader = nGui.GetComponent<WeaponPrerenderLoader>();
		Frames(1);

		// Previews are found by the name WeaponPrerender_ followed by the weapon's numeric id.
		string png = Path.Combine(EngineHost.persistentDataPath, "WeaponPrerender_" + (int)WeaponID.AK47 + ".png");
		File.WriteAllBytes(png, Png(8));
		Resource("WeaponPrerender_" + (int)WeaponID.M4A1, 4);
		loader.LoadAllTextures();
		// Rewriting the file after LoadAllTextures leaves the cached AK47 at width 8. The PNG has
		// alpha, so compressing it gives DXT5. M4A1 has no file in persistent data, so it is the
		// very object Resources.Load returns.
		File.WriteAllBytes(png, Png(16));
		Texture2D ak = loader.GetTexture(WeaponID.AK47), m4 = loader.GetTexture(WeaponID.M4A1);
		Assert.Equal(8, ak.width);
		Assert.Equal(TextureFormat.DXT5, ak.format);
		Assert.Same(Resources.Load<Texture2D>("WeaponPrerender_" + (int)WeaponID.M4A1), m4);

		// RefreshTexture rereads the 16-wide file, and after a frame the old texture compares
		// equal to null. DestroyTexture makes the next GetTexture for M4A1 return a different
		// object.
		Texture2D fresh = loader.RefreshTexture(WeaponID.AK47);
		loader.DestroyTexture(WeaponID.M4A1);
		Frames(1);
		Assert.True(ak == null);
		Assert.Same(fresh, loader.GetTexture(WeaponID.AK47));
		Assert.Equal(16, fresh.width);
		Assert.NotSame(m4, loader.GetTexture(WeaponID.M4A1));

		// Destroying NGUI_Game also destroys the preview textures the loader held.
		UnityEngine.Object.Destroy(nGui);
		Frames(1);
		Assert.True(fresh == null);
	}
}
