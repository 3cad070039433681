/*
 * Rotates a pivot under a grenade icon widget on an NGUI screen according to the widget's
 * horizontal position. Init picks the icon sprite for the grenade type, caches the transforms and
 * the manager's UIRoot, and sets the loaded flag. Update does nothing until that flag is set.
 */
using UnityEngine;

public class NGuiEnemyGrenadeLocator : MonoBehaviour {
    public GameObject icon;
    public GameObject pivot;

    private Transform myTransform;
    private Transform pivotTransform;

    private bool isLoaded;
    private NGuiGameManager nGuiGameManager;
    private UIRoot root;

    public void Init(GrenadeType type) {
		nGuiGameManager = GameObject.Find("NGUI_Game").GetComponent<NGuiGameManager>();

        // Any other grenade type keeps the sprite already set on the icon.
        switch (type) {
            case GrenadeType.flashBang:
                icon.GetComponent<UISprite>().spriteName = "supportFlashGrenadeSilhouette";
                break;
            case GrenadeType.grenade:
                icon.GetComponent<UISprite>().spriteName = "supportGrenadeA1Silhouette";
                break;
        }

        root = nGuiGameManager.GetComponent<UIRoot>();
        myTransform = this.transform;
        pivotTransform = pivot.transform;

        icon.GetComponent<UISprite>().MakePixelPerfect();
        icon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        isLoaded = true;
    }

    private void Update() {
        if (isLoaded) {
            // Turns the UIRoot's virtual height into a virtual width using the screen aspect
            // ratio, e.g. height 720 on a 16:9 screen gives 1280.
            float i_ScreenRatio = (float)Screen.width / Screen.height;
            float i_CurrentScreenHeight = root.activeHeight;
            float i_CurrentScreenWidth = i_CurrentScreenHeight * i_ScreenRatio;

            Vector2 pos = myTransform.localPosition;
            // Maps the x offset from the center to 45 degrees at either edge: with width 1280, x =
            // 320 gives 22.5 degrees.
            float angle = pos.x / (i_CurrentScreenWidth / 2) * 45;

            // Beyond either edge, the negated angle gets an extra 90 degrees.
            if (pos.x < -(i_CurrentScreenWidth / 2)) {
                pivotTransform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, -angle + 90.0f));
            } else if (pos.x > (i_CurrentScreenWidth / 2)) {
                pivotTransform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, -angle + 90.0f));
            } else {
                pivotTransform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, -angle));
            }
        }
    }
}
