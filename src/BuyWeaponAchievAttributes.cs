/// <summary>
/// Holds the settings of a buy-one-weapon achievement: which weapon must be bought.
/// </summary>
public class BuyWeaponAchievAttributes : AchievementAttributes {
	public WeaponID weapon;
	public BuyWeaponAchievAttributes (Achievement.Type type) : base (type) {}
}
