/// <summary>
/// Tracks a head transform of a character and turns it into a screen position and tint for an
/// on-screen locator widget. Start has the NGUI game manager create the widget, which starts
/// hidden, then picks a child transform by name and anchors the widget to it. Each LateUpdate
/// either spins an angle and projects the head in airstrike mode, or, when active, projects it,
/// pins it to the screen border when it lies outside, and blends the tint by how much of the
/// squared distance to the target remains. Callers read the results through GetVisible and
/// GetScreenPos.
/// </summary>
public class EnemyLocator : UnityEngine.MonoBehaviour {
    public UnityEngine.Texture2D pointer;
    public UnityEngine.Texture2D airstrikePointer;
    public int pointerSize = 256;
    private UnityEngine.Transform myHead;
    private UnityEngine.Vector2 screenPos;
    private UnityEngine.Camera otsCamera;
    private bool isVisible;
    private bool isActive;
    private bool isAirstrikeLocator;
    private float angle;
    private float distanceTotal;
    private UnityEngine.Transform targetPosition;
    private UnityEngine.Vector3 startPosition;
    private UnityEngine.Color tintColor = UnityEngine.Color.white;
    private UnityEngine.Color tintReferenceColor;
    private UnityEngine.Color actualTintColor;
    private NGuiGameManager nGuiGameManager;
    private UnityEngine.GameObject nGuiEnemyLocator;

    public bool IsAirstrikeLocator { get { return this.isAirstrikeLocator; } }

    private void Start () {
        otsCamera = UnityEngine.GameObject.FindGameObjectWithTag("MainCamera").camera;

        // Must run before the head search below, because anchoring uses the widget this call
        // creates.
        this.InitNGuiEnemyLocator();

        this.angle = 0;
        UnityEngine.Transform[] transforms = this.GetComponentsInChildren<UnityEngine.Transform>();
        // GetComponentsInChildren also returns this object's own transform. The first name match
        // wins, and if nothing matches, myHead stays null and no anchor is set.
        foreach (UnityEngine.Transform transform in transforms) {
            if (transform.name == "Bip02 Head" || transform.name == "Bip001 Head" || transform.name.Equals("smoker") || transform.name.Equals("BLOK_head_001")
                || transform.name.Equals("hlava010") || transform.name.Equals("AirstrikeLocator")) {
                this.myHead = transform;
                this.nGuiGameManager.SetEnemyLocatorAnchor(this.nGuiEnemyLocator, this.myHead);
                break;
            }
        }
    }

    private void LateUpdate () {
        if (this.isAirstrikeLocator) {
            // Advances four degrees per frame and wraps, so 358 becomes 362 and then 2.
            this.angle += 4;
            if (this.angle >= 360) {
                this.angle -= 360;
            }
            this.ComputeAirstrikePos();
        } else if (this.isActive) {
            this.ComputeScreenPos();

            // Squared lengths are compared, so the ratio is of squares: starting 10 units away and
            // now 5 away gives 25 / 100 = 0.25.
            float distanceStillRemaining = (this.myHead.position - this.targetPosition.position).sqrMagnitude;
            float tintFactor = distanceStillRemaining / this.distanceTotal;
            tintFactor = UnityEngine.Mathf.Clamp(tintFactor, 0f, 1f);
            // Factor 0 gives the reference color and factor 1 the tint color. After SetDangerous,
            // this makes the alpha 0 at the starting distance and rise toward 1 as the target is
            // approached.
            this.actualTintColor = UnityEngine.Color.Lerp(this.tintReferenceColor, this.tintColor, tintFactor);
        }
    }

    /// <summary>
    /// Projects the head into screen pixels, with the origin at the bottom left in Unity, keeping x
    /// and y and dropping depth.
    /// </summary>
    private void ComputeAirstrikePos() {
        this.screenPos.Set(
            this.otsCamera.WorldToScreenPoint(this.myHead.position).x,
            this.otsCamera.WorldToScreenPoint(this.myHead.position).y
        );
    }

    private void ComputeScreenPos() {
        this.ComputeAirstrikePos();
        // The flag is cleared only when the point lies strictly inside the screen, so true means
        // on or beyond an edge, which is the case that gets clamped below.
        this.isVisible = true;
        if (this.screenPos.x > 0 && this.screenPos.x < UnityEngine.Screen.width && this.screenPos.y > 0 && this.screenPos.y < UnityEngine.Screen.height) {
            this.isVisible = false;
        }

        // Pins an outside point to the nearest border, e.g. x = -50 on a 1024-wide screen becomes
        // 0 and x = 1100 becomes 1024.
        if (this.isVisible) {
            if (this.screenPos.x < 0) {
                this.screenPos.x = 0;
            }
            if (this.screenPos.y < 0) {
                this.screenPos.y = 0;
            }
            if (this.screenPos.x > UnityEngine.Screen.width) {
                this.screenPos.x = UnityEngine.Screen.width;
            }
            if (this.screenPos.y > UnityEngine.Screen.height) {
                this.screenPos.y = UnityEngine.Screen.height;
            }
        }
    }

    public void SetDangerous() {
        this.tintColor = UnityEngine.Color.red;
        this.tintReferenceColor = UnityEngine.Color.red;
        // Only the tint end loses its alpha; the reference stays opaque red. The current color is
        // transparent until the next LateUpdate blend.
        this.tintColor.a = this.actualTintColor.a = 0;
    }

    public void SetNewTarget(UnityEngine.Vector3 start, UnityEngine.Transform target) {
        this.startPosition = start;
        this.targetPosition = target;
        // Stored squared to match the per-frame comparison in LateUpdate.
        this.distanceTotal = (start - target.position).sqrMagnitude;
    }

    public void SetAirstrikeLocator(bool state) {
        this.isAirstrikeLocator = state;
        if (this.isAirstrikeLocator) {
            Activate();
        } else {
            Deactivate();
        }
    }

    public UnityEngine.Transform GetTarget() {
        return this.myHead;
    }

    /// <summary>
    /// Turning on only sets the flag that LateUpdate reads; showing the widget is left to Activate.
    /// Turning off also hides it.
    /// </summary>
    public void SetActive(bool state) {
        this.isActive = state;
        if (!this.isActive) {
            Deactivate();
        }
    }

    private void InitNGuiEnemyLocator() {
        if (this.nGuiGameManager == null) {
            this.nGuiGameManager = UnityEngine.GameObject.Find("NGUI_Game").GetComponent<NGuiGameManager>();
        }

        if (this.nGuiEnemyLocator == null) {
            // Created once; the manager receives this component, its transform and the main
            // camera.
            this.nGuiEnemyLocator = this.nGuiGameManager.CreateEnemyLocator(
                this.GetComponent<EnemyLocator>(), 
                this.transform, 
                UnityEngine.GameObject.FindGameObjectWithTag("MainCamera").camera
            );
        }

        // The widget starts hidden whether it was just created or already existed.
        this.Deactivate();
    }

    public void Deactivate() {
        NGUITools.SetActive(this.nGuiEnemyLocator, false);
    }

    public void Activate() {
        NGUITools.SetActive(this.nGuiEnemyLocator, true);
    }

    public bool GetVisible() {
        return this.isVisible;
    }

    public UnityEngine.Vector2 GetScreenPos() {
        return this.screenPos;
    }
}
