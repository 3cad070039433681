/*
 * Fetches named asset bundles into Unity's cache and hands out loaded bundles on request. Download
 * calls start a ReadFromCache coroutine on the instance stored in Awake. Each coroutine waits for
 * Caching.ready and for the shared www to clear, records the name being fetched for the progress
 * getters, and resets that state when it finishes. GetAssetBundle loads an already cached bundle
 * synchronously and keeps it in a dictionary until UnloadAssetBundle releases it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DLCController : MonoBehaviour
{
	/// <summary>
	/// All coroutines share this field. It is non-null while a request is in flight, and
	/// ReadFromCache waits for it to clear before starting its own request.
	/// </summary>
	private static WWW www = null;
	private static DLCController _self = null;
	private static  Dictionary<string, AssetBundle> assetBundles = null;
    private static int version = 1;
	private static string downloadName = string.Empty;

	static readonly string[] bundleNames = {
		"weapons/AA12",

		"weapons/ACR",

		"weapons/AK47",

		"weapons/AK47Con",

		"weapons/AS50",

		"weapons/Barrett98B",

		"weapons/DesertEagle",

		"weapons/FNF2000",

		"weapons/G36C",

		"weapons/GUS-R",

		"weapons/GUS1",

		"weapons/KrissVector",

		"weapons/KSG12",

		"weapons/L85A2",

		"weapons/M4A1",

		"weapons/M249",

		"weapons/M32",

		"weapons/MK14",

		"weapons/MN79",

		"weapons/P90",

		"weapons/PDR",

		"weapons/PGSMG",

		"weapons/Scar",

		"weapons/SPAS12",

		"weapons/UZI"
	};

	void Awake() 
	{
		_self = this;
	}

  void Start()
  {
    assetBundles = new Dictionary<string, AssetBundle>();
  }

	private static string GetURL(string name)
	{
		// Builds the address by appending ".unity3d" to a name such as "weapons/AK47". The same
		// address keys the cache, so download and lookup must build it the same way.
		return "https://cdn.example/gunmaster2/DLC/" + name + ".unity3d";
	}

	public static bool IsDownloading()
	{
		return downloadName != string.Empty;
	}

	public static string GetDownloadName()
	{
		return downloadName;
	}

	public static float GetDownloadProgress()
	{
		if(www == null)
			return 0;

		return www.progress * 100;
	}

	/// <summary>
	/// Works like GetDownloadProgress, but reports 0 once the bundle being fetched is already
	/// cached under the current version.
	/// </summary>
	public static float GetDownloadProgress2()
	{
		if(downloadName != string.Empty && IsDownloaded(downloadName))
			return 0f;

		if(www == null)
			return 0;
		
		return www.progress * 100;
	}
	
	static IEnumerator ReadFromCache(string name, bool canDownload = true) 
	{
		while(!Caching.ready)
			yield return null;

		// With canDownload false, a bundle not yet in the cache is skipped rather than fetched.
		if(!IsDownloaded(name) && !canDownload)
			yield break;

		while(www != null)
			yield return null;
		if(canDownload)
			downloadName = name;

		using(www = WWW.LoadFromCacheOrDownload(GetURL(name), version))
		{
			yield return www;
			if(www.error != null)
			{
			}
			else if(www.assetBundle != null)
			{
				// The bundle is unloaded at once; this coroutine only fills the cache, and
				// GetAssetBundle loads it again later. It is null while GetAssetBundle holds it.
				www.assetBundle.Unload(true);
			}
		}
		www = null;
		downloadName = string.Empty;

		yield return new WaitForEndOfFrame();
	}
	
	public static void StartDownload(string name)
	{
		_self.StartCoroutine(ReadFromCache(name, true));
	}

	public static void StartDownload(string[] bundleNames)
	{
		foreach(string bundle in bundleNames)
			_self.StartCoroutine(ReadFromCache(bundle, true));
	}

	public static void DownloadAll()
	{
		foreach(string bundle in bundleNames)
			_self.StartCoroutine(ReadFromCache(bundle, true));
	}

	public static bool IsDownloaded(string name)
	{
		// Changing version makes earlier cache entries stop matching, so this returns false and
		// bundles are fetched again.
		return Caching.IsVersionCached(GetURL(name), version);
	}

	public static AssetBundle GetAssetBundle(string name)
	{
    // assetBundles is created in Start, so calls made before then return null.
    if(assetBundles == null) return null;

		if(!assetBundles.ContainsKey(name))
		{
			if(!IsDownloaded(name))
				return null;
			
			using(WWW bundle = WWW.LoadFromCacheOrDownload(GetURL(name), version))
			{
				if(bundle.assetBundle == null)
					return null;

				assetBundles.Add(name, bundle.assetBundle);
			}
		}

		return assetBundles[name];
	}

	public static void UnloadAssetBundle(string name)
	{
		if(assetBundles == null) return;

		if(assetBundles.ContainsKey(name))
		{
			// Unload(false) frees the bundle but keeps assets already loaded from it. The entry is
			// removed so the next GetAssetBundle call reloads the bundle from the cache.
			assetBundles[name].Unload(false);
			assetBundles.Remove(name);
		}
	}
}
