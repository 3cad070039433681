using System.Collections.Generic;

/// <summary>
/// Knows the registered TexturesLoaders; a registered loader does not load again on Start.
/// </summary>
public static class TextureManager
{
	static readonly List<TexturesLoader> loaders = new List<TexturesLoader>();

	public static bool IsLoaderRegistered(TexturesLoader loader)
	{
		return loaders.Contains(loader);
	}

	/// <summary>
	/// Registers the loader once; destroyed loaders are dropped.
	/// </summary>
	public static void RegisterTexturesLoader(TexturesLoader loader)
	{
		loaders.RemoveAll(l => l == null);
		if (!loaders.Contains(loader))
			loaders.Add(loader);
	}
}
