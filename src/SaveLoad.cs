using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Cloud;

/// <summary>
/// Keeps the save (data, loaded on first read) in a file under persistentDataPath and, with
/// DebugSettings.LOAD_FROM_CLOUD, in the cloud. On GameSettings: pause and quit write it.
/// </summary>
public class SaveLoad : MonoBehaviour
{
	const string FILE_NAME = "save.xml";
	/// <summary>
	/// SL_SaveInfo.timestamp counts seconds from here.
	/// </summary>
	static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	static readonly XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
	static SaveData current;
	/// <summary>
	/// The cloud copy while the player has not chosen between it and the local save.
	/// </summary>
	static SaveData conflictingCloud;

	public static SaveData data {
		get {
			if (current == null)
				Load();
			return current;
		}
	}

	static string FilePath {
		get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
	}

	void OnApplicationPause(bool paused)
	{
		if (paused)
			Save();
	}

	/// <summary>
	/// The game ends here: the next read of data is a new start.
	/// </summary>
	void OnApplicationQuit()
	{
		Save();
		current = null;
	}

	/// <summary>
	/// Loads the local save; a cloud copy is taken when there is no local one, and handed to the
	/// player as a conflict when both differ. No copy at all makes a first start.
	/// </summary>
	static void Load()
	{
		byte[] localBytes = File.Exists(FilePath) ? File.ReadAllBytes(FilePath) : null;
		SaveData local = Deserialize(localBytes);
		conflictingCloud = null;

		if (DebugSettings.LOAD_FROM_CLOUD) {
			byte[] cloudBytes = CloudStorage.Load();
			SaveData cloud = Deserialize(cloudBytes);
			if (cloud == null) {
				if (local != null)
					CloudStorage.Save(localBytes);
			} else if (local == null) {
				local = cloud;
				WriteFile(cloudBytes);
			} else if (local.saveInfo.deviceName != cloud.saveInfo.deviceName || local.saveInfo.timestamp != cloud.saveInfo.timestamp) {
				conflictingCloud = Started(cloud);
			}
		}

		if (local == null) {
			local = new SaveData();
			local.firstStartDateTime = DateTime.Now;
			local.visitGameCount = 1;
			current = local;
		} else {
			current = Started(local);
		}

		if (Tutorial.Current != null)
			Tutorial.Current.LoadData();

		if (conflictingCloud != null) {
			PopUpManager.Instance.AddPopUp(new CloudSavePopUp(PopUp.Type.CloudSave,
				current.saveInfo.deviceName, conflictingCloud.saveInfo.deviceName,
				SaveTime(current), SaveTime(conflictingCloud),
				current.playerPreferences.currentRank, conflictingCloud.playerPreferences.currentRank,
				current.playerPreferences.bucksCount, conflictingCloud.playerPreferences.bucksCount,
				current.playerPreferences.OMCount, conflictingCloud.playerPreferences.OMCount,
				PopUp.Scenes.BaseCamp));
		}
	}

	/// <summary>
	/// A saved copy taken at start: not a first start, one more visit.
	/// </summary>
	static SaveData Started(SaveData saved)
	{
		saved.firstStart = false;
		saved.visitGameCount++;
		return saved;
	}

	/// <summary>
	/// Collects the SaveData of the preference components on GameSettings and of Tutorial, stamps
	/// device and time, and writes the file and, unless a conflict waits for the player, the cloud.
	/// </summary>
	static void Save()
	{
		GameObject gameSettings = GameObject.Find("GameSettings");
		if (gameSettings != null) {
			gameSettings.GetComponent<PlayerPreferences>().SaveData();
			gameSettings.GetComponent<LevelPreferences>().SaveData();
			gameSettings.GetComponent<MissionsPreferences>().SaveData();
			gameSettings.GetComponent<AchievementPreferences>().SaveData();
		}
		if (Tutorial.Current != null)
			Tutorial.Current.SaveData();

		data.saveInfo.deviceName = SystemInfo.deviceName;
		data.saveInfo.timestamp = (int)(DateTime.UtcNow - Epoch).TotalSeconds;
		Write(conflictingCloud == null);
	}

	static void Write(bool toCloud)
	{
		MemoryStream stream = new MemoryStream();
		serializer.Serialize(stream, data);
		byte[] bytes = stream.ToArray();
		WriteFile(bytes);
		if (DebugSettings.LOAD_FROM_CLOUD && toCloud)
			CloudStorage.Save(bytes);
	}

	static void WriteFile(byte[] bytes)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllBytes(FilePath, bytes);
	}

	static SaveData Deserialize(byte[] bytes)
	{
		if (bytes == null)
			return null;
		return (SaveData)serializer.Deserialize(new MemoryStream(bytes));
	}

	static DateTime SaveTime(SaveData saved)
	{
		return Epoch.AddSeconds(saved.saveInfo.timestamp).ToLocalTime();
	}

	/// <summary>
	/// The player keeps the local save: it is written to the cloud.
	/// </summary>
	public static void LoadFromCloudCallbackConflictDialogReturnUseLocal()
	{
		conflictingCloud = null;
		Save();
	}

	/// <summary>
	/// The player takes the cloud copy: it becomes the local save. NGuiCloudSavePopUp then restarts
	/// the game, so the components load it.
	/// </summary>
	public static void LoadFromCloudCallbackConflictDialogReturnUseCloud()
	{
		current = conflictingCloud;
		conflictingCloud = null;
		Write(false);
		if (Tutorial.Current != null)
			Tutorial.Current.LoadData();
	}
}
