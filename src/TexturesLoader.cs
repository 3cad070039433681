/*
 * Loads the textures listed in shaderProperties from an asset bundle returned by DLCController
 * when it holds them, otherwise from Resources, and assigns them to myMaterial's shader
 * properties. Start either loads at once or only registers with TextureManager for later loading,
 * and does neither if this loader is already registered. Loading runs instantly or as a coroutine
 * that waits on each request in turn. In both cases the textures list stays index-aligned with
 * shaderProperties, and isLoaded and registration happen only when a material is assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class TexturesLoader : MonoBehaviour
{
	public List<ShaderPropertyTextureStruct> shaderProperties = new List<ShaderPropertyTextureStruct>();
	
	public TextureCategory category;
	public TextureSubCategory subCategory;
	public Material myMaterial;
	public bool isLoaded;
	public bool isActive;
	
	public bool loadOnAwake = true;
	
	[HideInInspector]
	public TexturesLoader originalReference = null;
	
	public List<LoadedTexture> textures = new List<LoadedTexture>();
	
	void Start()
	{
		if (!TextureManager.IsLoaderRegistered(this))
		{
			if (loadOnAwake)
			{
				LoadTextures();
			}
			else
			{
				TextureManager.RegisterTexturesLoader(this);
			}
		}
	}
	
	/// <summary>
	/// Loads the textures.
	/// </summary>
	/// <param name='asynchronous'>
	/// If set to <c>true</c> load textures in a asynchronous idle fashion.
	/// </param>
	public void LoadTextures(Boolean asynchronous = false, Boolean isActive = false)
	{
		// The parameter shadows the field, so the field is set through this, before loading starts
		// even when loading is asynchronous.
		this.isActive = isActive;
		if (asynchronous) 
		{
			StartCoroutine(LoadTexturesAsync());
		}
		else
		{
			LoadTexturesInstant();
		}
	}

	/// <summary>
	/// Textures to bundle name.
	/// </summary>
	/// <returns>
	/// The bundle name.
	/// </returns>
	/// <param name='textureName'>
	/// Texture name.
	/// </param>
	private static string TextureToBundleName(string textureName)
	{	
		// Known prefixes map to fixed bundle paths, with two spellings sharing one path. Any other
		// name uses the text before its first underscore in upper case, so abc_diffuse gives
		// weapons/ABC. A name with no underscore, or one that starts with one, is returned
		// unchanged.
		if (textureName.StartsWith("ak47_con_"))
		{
			return "weapons/AK47Con";
		}
		else if (textureName.StartsWith("barrett_98b_"))
		{
			return "weapons/Barrett98B";
		}
		else if (textureName.StartsWith("deserteagle_"))
		{
			return "weapons/DesertEagle";
		}
		else if (textureName.StartsWith("g36_"))
		{
			return "weapons/G36C";
		}
		else if (textureName.StartsWith("kriss_vector_"))
		{
			return "weapons/KrissVector";
		}
		else if (textureName.StartsWith("krissvector_"))
		{
			return "weapons/KrissVector";
		}
		else if (textureName.StartsWith("magnun44_"))
		{
			return "weapons/Magnum 44";
		}
		else if (textureName.StartsWith("scarh_"))
		{
			return "weapons/Scar";
		}
		else
		{
			int i = textureName.IndexOf("_");
			if (i > 0)
			{
				return "weapons/" + textureName.Substring(0, i).ToUpper();
			}
		}
		
		return textureName;
	}
		
	/// <summary>
	/// Loads the textures.
	/// </summary>
	void LoadTexturesInstant()
	{
		textures.Clear();
		
		for (int i = 0; i < shaderProperties.Count; i++)
		{
			LoadedTexture tex;
			tex = new LoadedTexture();
			
			// Property names containing cube in any case are recorded as Cubemap, and all others
			// as Texture2D.
			if (shaderProperties[i].property.ToLower().Contains("cube"))
			{
				tex.myType = typeof(Cubemap);
			}
			else
			{
				tex.myType = typeof(Texture2D);
			}
			
			string textureName = shaderProperties[i].texture;
			
			// The bundle is used only if it exists and contains this exact name; otherwise
			// Resources is tried with the same name.
			if (DLCController.GetAssetBundle(TextureToBundleName(textureName)) != null && 
				DLCController.GetAssetBundle(TextureToBundleName(textureName)).Contains(textureName))
			{
				tex.texture = DLCController.GetAssetBundle(TextureToBundleName(textureName)).Load(textureName, typeof(object));
			}
			else
			{
				tex.texture = Resources.Load(textureName, typeof(object));
			}
			
			textures.Add(tex);
		}
		
		if (myMaterial)
		{
			for (int i = 0; i < shaderProperties.Count; i++)
			{
				// Relies on textures[i] matching shaderProperties[i]; a load that found nothing
				// gives null, which clears that slot.
				myMaterial.SetTexture(shaderProperties[i].property,(Texture)textures[i].texture);
			}
			isLoaded = true;
		
			// Without a material nothing is assigned, isLoaded stays false and the loader is not
			// registered.
			TextureManager.RegisterTexturesLoader(this);
		}
	}
	
	/// <summary>
	/// Loads the textures async.
	/// </summary>
	IEnumerator LoadTexturesAsync()
	{
		textures.Clear();
		
		for (int i = 0; i < shaderProperties.Count; i++)
		{
			string textureName = shaderProperties[i].texture;
			
			if (DLCController.GetAssetBundle(TextureToBundleName(textureName)) != null && 
				DLCController.GetAssetBundle(TextureToBundleName(textureName)).Contains(textureName))
			{
				AssetBundleRequest request = DLCController.GetAssetBundle(TextureToBundleName(textureName)).LoadAsync(textureName, typeof(object));
				// Each request completes before the next starts, so textures are added in property
				// order.
				yield return request;
			
				LoadedTexture tex;
				tex = new LoadedTexture();
				
				if (shaderProperties[i].property.ToLower().Contains("cube"))
				{
					tex.myType = typeof(Cubemap);
				}
				else
				{
					tex.myType = typeof(Texture2D);
				}
				
				tex.texture = request.asset;
				
				textures.Add(tex);
			}
			else
			{
				ResourceRequest request = Resources.LoadAsync(shaderProperties[i].texture);
				yield return request;
	
				LoadedTexture tex;
				tex = new LoadedTexture();
				
				if (shaderProperties[i].property.ToLower().Contains("cube"))
				{
					tex.myType = typeof(Cubemap);
				}
				else
				{
					tex.myType = typeof(Texture2D);
				}
				
				tex.texture = request.asset;
				
				textures.Add(tex);
			}
		}
		
		if (myMaterial)
		{
			for (int i = 0; i < shaderProperties.Count; i++)
			{
				myMaterial.SetTexture(shaderProperties[i].property,(Texture)textures[i].texture);
			}
			isLoaded = true;
			
			TextureManager.RegisterTexturesLoader(this);
		}
	}
	
	/// <summary>
	/// Unloads the textures.
	/// </summary>
	public void UnloadTextures()
	{
		// The list is always cleared, but isLoaded and isActive are reset only when a material is
		// assigned.
		textures.Clear();
		
		if (myMaterial)
		{
			for (int i = 0; i < shaderProperties.Count; i++)
			{
				// Null detaches the texture from that shader property.
				myMaterial.SetTexture(shaderProperties[i].property, null);
			}
			isLoaded = false;
			isActive = false;
		}
	}
}
