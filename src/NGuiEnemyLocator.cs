/// <summary>
/// Holds the parts of a locator widget and its EnemyLocator. ActivateAirstrikePointer shows the
/// airstrike pointer and replays every position tween under its container from the start.
/// </summary>
public class NGuiEnemyLocator : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject airstrikePointer;
    public UnityEngine.GameObject airstrikePointerContainer;
    public UnityEngine.GameObject pointer;
    public EnemyLocator enemyLocator;

    public void ActivateAirstrikePointer() {
        NGUITools.SetActive(airstrikePointer, true);
        TweenPosition[] tweens = this.airstrikePointerContainer.GetComponentsInChildren<TweenPosition>();
        for (int i = 0; i < tweens.Length; i++) {
            tweens[i].ResetToBeginning();
            tweens[i].PlayForward();
        }
    }
}
