/// <summary>
/// Compile-time tuning switches and delays; because they are const, their values are copied into
/// each use site, so any change needs those sites rebuilt.
/// </summary>
internal static class DebugSettings
{
	public const bool DEBUG = false;
	public const float DELIVERY_TIME_UPGRADES = 0.2f;
	public const float DELIVERY_TIME_WEAPONS = 0.2f;
	public const float DELIVERY_TIME_ARMORS = 0.1f;
	public const float BLACKMARKET_WEAPON_COUNTDOWN = 1f;
	public const float BLACKMARKET_WEAPON_SALE_ACTIVATION_COUNTDOWN = 0.5f;
	public const bool BLACKMARKET_WEAPON_SHOW_ALWAYS = true;
	public const bool CELL_UNLOCK_ANIMATION = true;
	public const bool LOAD_FROM_CLOUD = true;
}
