/// <summary>
/// A kills combo for NGuiKillsCombo: the combo reached, its bucks reward and the combo text, which
/// is "MAX" for the top combo.
/// </summary>
public class KillsComboGameNotification {

	public KillsComboGameNotification(int comboValue, int reward, bool isMaxCombo) {
		ComboValue = comboValue;
		Reward = reward;
		StrComboValue = isMaxCombo ? "MAX" : comboValue.ToString();
	}

	public int ComboValue { get; private set; }
	public int Reward { get; private set; }
	public string StrComboValue { get; private set; }
}
