using UnityEngine;
using System;

/// <summary>
/// Class as a container cor cloud save data.
/// </summary>
public class CloudSavePopUp : PopUp {
	/// <summary>
	/// Initializes a new instance of the <see cref="CloudSavePopUp"/> class.
	/// </summary>
	/// <param name="popUpType">Pop up type.</param>
	/// <param name="localDeviceName">Local device name.</param>
	/// <param name="cloudDeviceName">Cloud device name.</param>
	/// <param name="localDateTime">Local date time.</param>
	/// <param name="cloudDateTime">Cloud date time.</param>
	/// <param name="localRank">Local rank.</param>
	/// <param name="cloudRank">Cloud rank.</param>
	/// <param name="localBucks">Local bucks amount.</param>
	/// <param name="cloudBucks">Cloud bucks amount.</param>
	/// <param name="localOMs">Local OM amount.</param>
	/// <param name="cloudOMs">Cloud OM amount.</param>
	/// <param name="enabledScenes">Enabled scenes where this popup can appear.</param>
	public CloudSavePopUp(PopUp.Type popUpType, string localDeviceName, string cloudDeviceName, DateTime localDateTime, DateTime cloudDateTime, int localRank, int cloudRank, int localBucks, int cloudBucks, int localOMs, int cloudOMs, PopUp.Scenes enabledScenes) : base ("", popUpType, enabledScenes) {
		// Values are stored as passed, with no checks, and are read-only afterwards; empty device
		// names are replaced only when shown.
		LocalDeviceName = localDeviceName;
		CloudDeviceName = cloudDeviceName;
		// Shown with the "g" pattern, so seconds are not displayed.
		LocalDateTime = localDateTime;
		CloudDateTime = cloudDateTime;
		LocalRank = localRank;
		CloudRank = cloudRank;
		LocalBucks = localBucks;
		CloudBucks = cloudBucks;
		LocalOMs = localOMs;
		CloudOMs = cloudOMs;
	}

	/// <summary>
	/// Gets the local device name.
	/// </summary>
	public string LocalDeviceName { get; private set; }
	/// <summary>
	/// Gets the cloud device name.
	/// </summary>
	public string CloudDeviceName { get; private set; }
	/// <summary>
	/// Gets the local date time.
	/// </summary>
	public DateTime LocalDateTime { get; private set; }
	/// <summary>
	/// Gets the cloud date time.
	/// </summary>
	public DateTime CloudDateTime { get; private set; }
	/// <summary>
	/// Gets the local rank.
	/// </summary>
	public int LocalRank { get; private set; }
	/// <summary>
	/// Gets the cloud rank.
	/// </summary>
	public int CloudRank { get; private set; }
	/// <summary>
	/// Gets the local bucks amount.
	/// </summary>
	public int LocalBucks { get; private set; }
	/// <summary>
	/// Gets the cloud bucks amount.
	/// </summary>
	public int CloudBucks { get; private set; }
	/// <summary>
	/// Gets the local OM amount.
	/// </summary>
	public int LocalOMs { get; private set; }
	/// <summary>
	/// Gets the cloud OM amount.
	/// </summary>
	public int CloudOMs { get; private set; }
}
