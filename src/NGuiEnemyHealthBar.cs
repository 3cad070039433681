/// <summary>
/// Drives an enemy health bar widget. Awake caches its transform, its widget and the NGUI game
/// manager, and every LateUpdate asks that manager to reposition the bar. The setters write the
/// level label, the widget alpha and an icon sprite chosen by enemy kind.
/// </summary>
public class NGuiEnemyHealthBar : UnityEngine.MonoBehaviour {
	public UILabel		enemyLevelLabel;
    public UISprite     iconSprite;

	private NGuiGameManager nGuiGameManager;
	private UIWidget widget;
	private UnityEngine.Transform	myTransform;

	private void Awake() {
		this.myTransform = transform;
		this.widget = GetComponent<UIWidget>();
		this.nGuiGameManager = UnityEngine.GameObject.Find("NGUI_Game").GetComponent<NGuiGameManager>();
	}

	private void LateUpdate(){
		// Skipped while the manager reference is null.
		if( nGuiGameManager != null )
			this.nGuiGameManager.UpdateHealthBarPosition( myTransform, widget );
	}

    public void SetEnemyLevel(int level) {
		// Pads single digits with a leading zero, so 7 shows as 07 while 12 stays 12.
		if( level < 10 )
			enemyLevelLabel.text = "0" + level;
		else
			enemyLevelLabel.text = level.ToString();
    }
    
    public void SetBarAlpha(float alpha) {
        this.widget.alpha = alpha;
    }

    public void SetBarIcon(EnemyIcon icon) {
        switch (icon) {
            case EnemyIcon.basic: {
                    this.iconSprite.spriteName = "enemyBarIconPrivate";
                    break;
                }
            case EnemyIcon.grenadier: {
                    this.iconSprite.spriteName = "enemyBarIconGrenade";
                    break;
                }
            case EnemyIcon.flasher: {
                    this.iconSprite.spriteName = "enemyBarIconFlash";
                    break;
                }
            case EnemyIcon.mech: {
                    this.iconSprite.spriteName = "enemyBarIconMachine";
                    break;
                }
            case EnemyIcon.sniper: {
                    this.iconSprite.spriteName = "enemyBarIconSniper";
                    break;
                }
        }
        // A kind not listed keeps its previous sprite. Either way, the sprite is reset to its
        // native pixel size and then enlarged by 1.13.
        this.iconSprite.MakePixelPerfect();
        this.iconSprite.transform.localScale = new UnityEngine.Vector3(1.13f, 1.13f, 1.13f);
    }
}
