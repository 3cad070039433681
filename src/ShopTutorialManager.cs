/// <summary>
/// Progress of the shop tutorial, which leads the player through a weapon upgrade and then through
/// buying the first armor. A plain object made on first use.
/// </summary>
public class ShopTutorialManager {

	static ShopTutorialManager instance;

	public static ShopTutorialManager Instance {
		get {
			if (instance == null) {
				instance = new ShopTutorialManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// The steps in order; the Armor* steps are the armor part.
	/// </summary>
	public enum ShopTutorialState {
		NotStarted,
		WaitingForWeaponUpgrade,
		AfterSlumCell2,
		ArmorOpenArmory,
		ArmorSelect,
		ArmorBuy,
		ArmorEquip,
		Done
	}

	/// <summary>
	/// The armor part as steps 1 to 4, None outside it.
	/// </summary>
	public enum ArmorTutorialState {
		None,
		OpenArmory,
		Select,
		Buy,
		Equip
	}

	public ShopTutorialState State { get; private set; }

	public ArmorTutorialState ArmorState {
		get {
			if (State < ShopTutorialState.ArmorOpenArmory || State > ShopTutorialState.ArmorEquip) {
				return ArmorTutorialState.None;
			}
			return (ArmorTutorialState)(State - ShopTutorialState.ArmorOpenArmory + 1);
		}
	}

	public void SetState(ShopTutorialState state) {
		State = state;
	}
}
