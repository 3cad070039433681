/// <summary>
/// How many of one support the player holds.
/// </summary>
[System.Serializable]
public class Support {
	public SupportType type;
	public int count;

	public void AddSupport(int c) {
		count += c;
	}
}
