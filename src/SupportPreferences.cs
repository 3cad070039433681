using UnityEngine;

/// <summary>
/// The player's supports, one entry per SupportType (without all), on the GameSettings object.
/// </summary>
public class SupportPreferences : MonoBehaviour {

	public Support[] supports = CreateSupports();

	public Support[] Supports {
		get { return supports; }
	}

	static Support[] CreateSupports() {
		Support[] list = new Support[(int)SupportType.all];
		for (int i = 0; i < list.Length; i++) {
			list[i] = new Support { type = (SupportType)i };
		}
		return list;
	}

	/// <summary>
	/// Index of the support in Supports, -1 when it is not there.
	/// </summary>
	public int GetSupportIndex(SupportType type) {
		for (int i = 0; i < supports.Length; i++) {
			if (supports[i].type == type) return i;
		}
		return -1;
	}

	public static AvailableSupportType SupportTypeToAvaibleSupportType(SupportType type) {
		if (type == SupportType.all) {
			return AvailableSupportType.all;
		}
		return (AvailableSupportType)(1 << (int)type);
	}
}
