/*
 * Caches weapon preview textures, each loaded from a PNG in the persistent data folder or, when
 * that file is absent, from Resources. Entries are never removed from the list: freeing a texture
 * only tags its entry, and every lookup skips tagged entries. Init must find the "GameSettings"
 * object before any other call, since that is where the list is created.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class WeaponPrerenderLoader : MonoBehaviour {

	const int TEXTURE_COUNT_MAX = 4;

	GameObject gameSettings;
	WeaponPreferences weaponPreferences;

	List<WeaponTexture> weaponTextures;

	bool isInitiated;

	public struct WeaponTexture {
		public Texture2D texture;
		public bool isLoadedFromAssets;
		public WeaponID weaponId;
		public bool isTaggedForDestroy;
	}

	public void Init() {

		gameSettings = GameObject.FindGameObjectWithTag("GameSettings");

		if (gameSettings != null) {

			// The guard keeps the existing cache when Init is called again, while
			// weaponPreferences is refreshed on every call.
			if (!isInitiated) {
				weaponTextures = new List<WeaponTexture>();
				isInitiated = true;
			}

			weaponPreferences = gameSettings.GetComponent<WeaponPreferences>();
		}
	}

	public Texture2D GetTexture(WeaponID weaponID) {

		Texture2D ret = null;

		// The last live matching entry wins; an entry whose texture is null counts as a miss, so
		// LoadTexture runs and appends another entry.
		for (int i = 0; i < weaponTextures.Count; i++) {
			if (!weaponTextures[i].isTaggedForDestroy) {
				if (weaponTextures[i].weaponId == weaponID) {
					ret = weaponTextures[i].texture;
				}
			}
		}

		if (ret == null) {
			ret = LoadTexture(weaponID);
		}

		return ret;
	}

	public Texture2D RefreshTexture(WeaponID weaponID) {

		DestroyTexture(weaponID);
		return LoadTexture(weaponID);
	}

	public void LoadAllTextures() {

		for (int i = 0; i < weaponPreferences.weaponsPrefabs.Length; i++) {

			WeaponBasic weaponBasic = weaponPreferences.weaponsPrefabs[i].GetComponent<WeaponBasic>();
			WeaponShopAttributes shopAttributes = weaponBasic.shopPrefab.GetComponent<WeaponShopAttributes>();

			LoadTexture(shopAttributes.weaponID);
		}
	}

	Texture2D LoadTexture(WeaponID weaponID) {

		// For example, an id whose integer value is 3 reads "WeaponPrerender_3.png".
		string path = Path.Combine(Application.persistentDataPath, 
			"WeaponPrerender_" + (int)weaponID + ".png");

		Texture2D ret = null;

		if (File.Exists(path)) {

			byte[] bytes = File.ReadAllBytes(path);

			WeaponTexture wt = new WeaponTexture();
			// LoadImage replaces the size and format set here with those of the PNG, and
			// Compress(true) then compresses it at high quality.
			wt.texture = new Texture2D(512, 512, TextureFormat.PVRTC_RGBA4, false);
			wt.texture.LoadImage(bytes);
			wt.texture.Compress(true);
			wt.isLoadedFromAssets = false;
			wt.weaponId = weaponID;

			weaponTextures.Add(wt);
			ret = wt.texture;
		}

		if (!File.Exists(path)) {

			WeaponTexture wt = new WeaponTexture();
			// Resources.Load returns null when no asset has this name, and that null entry is
			// still cached.
			wt.texture = Resources.Load<Texture2D>("WeaponPrerender_" + (int)weaponID);
			wt.isLoadedFromAssets = true;
			wt.weaponId = weaponID;

			ret = wt.texture;
			weaponTextures.Add(wt);
		}

		return ret;
	}

	void UnloadUnusedTextures() {

		int count = 0;

		for (int i = 0; i < weaponTextures.Count; i++) {
			if (!weaponTextures[i].isTaggedForDestroy) {
				count++;
			}
		}

		// Entries are tagged in list order until four stay live, so with six live entries the
		// first two are freed.
		if (count > TEXTURE_COUNT_MAX) {

			for (int i = 0; i < weaponTextures.Count; i++) {

				if (!weaponTextures[i].isTaggedForDestroy && count > TEXTURE_COUNT_MAX) {

					WeaponTexture wt = weaponTextures[i];
					wt.isTaggedForDestroy = true;
					weaponTextures[i] = wt;

					// Resources assets are released with UnloadAsset, while textures created at
					// runtime are destroyed. The null texture that the Resources path can cache is skipped.
					if (weaponTextures[i].texture != null) {
						if (weaponTextures[i].isLoadedFromAssets) {
							Resources.UnloadAsset(weaponTextures[i].texture);
						} else {
							Destroy(weaponTextures[i].texture);
						}
					}

					count--;
				}
			}
		}
	}

	/// <summary>
	/// Every live entry with this id is freed, not just the first.
	/// </summary>
	public void DestroyTexture(WeaponID weaponID) {

		for (int i = 0; i < weaponTextures.Count; i++) {
			if (!weaponTextures[i].isTaggedForDestroy) {
				if (weaponTextures[i].weaponId == weaponID) {

					WeaponTexture wt = weaponTextures[i];
					wt.isTaggedForDestroy = true;
					weaponTextures[i] = wt;

					if (weaponTextures[i].texture != null) {
						if (weaponTextures[i].isLoadedFromAssets) {
							Resources.UnloadAsset(weaponTextures[i].texture);
						} else {
							Destroy(weaponTextures[i].texture);
						}
					}
				}
			}
		}
	}

	public void DestroyAllTextures() {

		for (int i = 0; i < weaponTextures.Count; i++) {
			if (!weaponTextures[i].isTaggedForDestroy) {

				WeaponTexture wt = weaponTextures[i];
				wt.isTaggedForDestroy = true;
				weaponTextures[i] = wt;

				if (weaponTextures[i].texture != null) {
					if (weaponTextures[i].isLoadedFromAssets) {
						Resources.UnloadAsset(weaponTextures[i].texture);
					} else {
						Destroy(weaponTextures[i].texture);
					}
				}
			}
		}
	}

	void OnDestroy() {

		// The list is null when Init never found GameSettings.
		if (weaponTextures != null) {
			DestroyAllTextures();
		}
	}
}
