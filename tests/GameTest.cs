using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, fresh game statics (as at a new start of the program) and
/// fresh folders for persistentDataPath, Resources and the download server.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	protected GameTest() {
		foreach (Type type in typeof(PlayerPreferences).Assembly.GetTypes()) {
			if (type.ContainsGenericParameters || type.TypeInitializer == null)
				continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			type.TypeInitializer.Invoke(null, null);
		}
		EngineHost.persistentDataPath = Directory.CreateDirectory(Path.Combine(dir, "persistent")).FullName;
		EngineHost.resourcesPath = Directory.CreateDirectory(Path.Combine(dir, "Resources")).FullName;
		EngineHost.downloadServerPath = Directory.CreateDirectory(Path.Combine(dir, "server")).FullName;
		EngineHost.Reset();
	}

	public void Dispose() {
		EngineHost.Reset();
		Directory.Delete(dir, true);
	}

	/// <summary>Runs n frames of the given real duration.</summary>
	protected static void Frames(int n, float seconds = 1 / 30f) {
		for (int i = 0; i < n; i++)
			EngineHost.Frame(seconds);
	}
}
