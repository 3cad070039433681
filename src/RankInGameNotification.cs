/// <summary>
/// Level-up pop-up with the rank reached.
/// </summary>
public class RankInGameNotification : InGameNotification {

	public RankInGameNotification(int rank) : base(Type.Rank) {
		Rank = rank;
	}

	public int Rank { get; private set; }
}
