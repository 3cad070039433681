/*
 * Drives one armor slot in the armory screen. Init spawns the slot's 3D armor model, takes the
 * matching Armor data from the player's preferences, and fills the labels through SetVisualData.
 * After that, LateUpdate pins the model to the placeholder every frame, scales it with the slot,
 * and switches its animator on or off. The fade methods play the slot tweens and mirror their
 * alpha into the model's materials through a named coroutine, and Release stops that coroutine and
 * destroys the model. Init must run before the first LateUpdate, because LateUpdate reads armor
 * without a null check.
 */
using UnityEngine;
using System.Collections;

public class NGuiArmor : MonoBehaviour
{
    // UI связанный переменные
    private UIRoot uiRoot;
    public GameObject bottomBar;
    public GameObject armorPlaceholder;
    public GameObject armorName;
    public Color colorArmorNamePurchased;
    public Color colorArmorNameNotPurchased;
    public GameObject equippedStateObject;
    public GameObject currencyMark;
    public GameObject currencyGlow;
    public GameObject currencyValue;
    public GameObject armorPercentValue;
    public Color colorPercentValuePositive;
    public Color colorPercentValueNegative;

    // Анимации
    public GameObject tweenContainer;
    /// <summary>
    /// A separate tween group from tweenContainer, driven only by the StartTweenBottomBarFadeIn and
    /// StartTweenBottomBarFadeOut methods.
    /// </summary>
    public GameObject	bottomTweenContainer;
    public GameObject backgroundBottom;
    public GameObject armorLock;
    /// <summary>
    /// Shown only in the delivering state, and its time is rewritten every frame by LateUpdate.
    /// </summary>
    public NGuiDeliveryTime deliveryTime;
    public GameObject sale;
    public UILabel saleLabel;

    public GameObject armorInfo;
    private NGuiScreenArmory nGuiScreenArmory;
    /// <summary>
    /// The same index selects the prefab in armorPrefabs, the data in GetArmors and the label in
    /// GetArmorNames, so those three lists must line up.
    /// </summary>
    private int currentArmorIndex;
    private Armor armor;
    private ArmorPreferences playerArmorPreferences;

    // Броня
    [HideInInspector]
    public Transform armorObject;
    /// <summary>
    /// The "Transform/Graphics" child of the model, whose materials SetAlpha tints; it is cleared
    /// in Release so SetAlpha then does nothing.
    /// </summary>
    private GameObject armorGraphics;
    private ArmorAnimationManager armorAnimationManager;

    // Оптимизация
    private Transform thisTransform;
    /// <summary>
    /// The base model scale that Init works out from the UI root height, before the slot's own
    /// scale is applied.
    /// </summary>
    private Transform armorPlaceholderTransform;
    private float armorObjectScale;
    
    // Аниматор
    bool isAnimatorActive = true;

    // Статус брони
    [HideInInspector]
    public EquipState equipState;

    /// <summary>
    /// If a model is assigned here before Init, Init skips creating a new instance.
    /// </summary>
    public Transform ArmorObject
    {
        get
        {
            return armorObject;
        }
       
        set
        {
            armorObject = value;
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the model follows positions that tweens changed
    /// earlier in the same frame. After Release, Unity's overloaded == makes the destroyed model
    /// compare equal to null, so this block is skipped.
    /// </summary>
    private void LateUpdate()
    {
        if (armorObject != null)
        {
            armorObject.position = armorPlaceholderTransform.position;

            // Only the x scale of the slot is used, so the slot is treated as uniformly scaled;
            // for example, 1.5 * 0.8 gives 1.2 on all three axes.
            float scale = armorObjectScale * thisTransform.localScale.x;
            armorObject.localScale = new Vector3(scale, scale, scale);

            // A slot shrunk below scale 1 stops its animator, and reaching 1 again restarts it.
            // The flag makes each switch happen once instead of starting a coroutine every frame.
            if (scale < 1)
            {
                if (isAnimatorActive)
                {
                    StopAnimator();
                }
            }
            else
            {
                if (!isAnimatorActive)
                {
                    PreStartAnimator();
                }
            }
        }

        // The remaining delivery time is pushed into the label every frame, but only while the
        // armor is being delivered.
        if (armor.EquipState == EquipState.delivering)
        {
            deliveryTime.SetTime(armor.timer.RemainingTime);
        }
    }

    // Подгонка брони под интерфейс
    public void Init(int armorIndex)
    {
        thisTransform = transform;
        armorPlaceholderTransform = armorPlaceholder.transform;

        // Layer 28 is set on the slot and on all of its children, including inactive ones.
        SetLayer(gameObject, 28);
        // Init needs scene objects named "UIRoot" and "ScreenArmory". As an example of the scale
        // worked out below, an activeHeight of 640 gives 960 / 640 = 1.5, and 960 gives 1.
        uiRoot = GameObject.Find("UIRoot").GetComponent<UIRoot>();
        // Значение на данный момент активной высоты одного пикселя в условных единицах GUI (устанавливается "на глаз")
        armorObjectScale = 960f / uiRoot.activeHeight;

        nGuiScreenArmory = GameObject.Find("ScreenArmory").GetComponent<NGuiScreenArmory>();
        currentArmorIndex = armorIndex;

        // Инициализируем броню
        if (armorObject == null)
        {
            // The model spawns at the placeholder with a yaw of -20 degrees, the same angle that
            // LerpArmorRotationToOriginAngle returns to. The as-cast gives null if the instance is
            // not a Transform.
            armorObject = Instantiate(nGuiScreenArmory.armorPrefabs[armorIndex], armorPlaceholder.transform.position, Quaternion.Euler(new Vector2(0, -20))) as Transform;
            // The prefab must contain the child path "Transform/Graphics", or FindChild returns
            // null and the chain fails.
            armorGraphics = armorObject.transform.FindChild("Transform").FindChild("Graphics").gameObject;
            armorAnimationManager = armorObject.GetComponent<ArmorAnimationManager>();
        }

        // This enables the animator and, through SetAnimatorActive, resets the idle state to
        // idle0.
        PreStartAnimator();

        // Получаем информацию о броне
        playerArmorPreferences = nGuiScreenArmory.PlayerArmorPreferences;
        armor = playerArmorPreferences.GetArmors[armorIndex];

        SetVisualData();

        // The slot starts invisible and 700 units down, the state it keeps until StartFadeIn plays
        // its tweens.
        tweenContainer.GetComponent<UIWidget>().alpha = 0;
        tweenContainer.transform.localPosition = new Vector2(0, -700);

        // The model's skinned mesh renderer is switched off here, so the model stays hidden after
        // Init.
        SkinnedMeshRenderer.enabled = false;
    }

    // Меняет слой объекту и всем его потомкам
    public void SetLayer(GameObject go, int layerNumber)
    {
        go.layer = layerNumber;
        // Passing true makes inactive children receive the layer as well.
        Transform[] children = go.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in children) child.gameObject.layer = layerNumber;
    }

    /// <summary>
    /// This enables the animator, unlike StartAnimator, which only switches the idle state to idle1
    /// and expects the animator to be on already.
    /// </summary>
    public void PreStartAnimator()
    {
        isAnimatorActive = true;

        // Включение аниматора
        armorAnimationManager.SetAnimatorActive(true);
    }

    public void StartAnimator()
    {
        isAnimatorActive = true;

        // Включение аниматора
        armorAnimationManager.SetIdleState(IdleState.idle1);
    }

    /// <summary>
    /// The animator keeps running for the given delay before it is disabled, which lets it settle
    /// on its idle0 pose first.
    /// </summary>
    private IEnumerator StopAnimatorWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        armorAnimationManager.SetAnimatorActive(false);
    }

    public void StopAnimator()
    {
        // The flag is cleared at once, even though disabling happens later, so LateUpdate does not
        // start another delayed stop on the next frame.
        isAnimatorActive = false;
        
        // Так нужно для того чтобы шлем не заостанавливался в промежуточном положении
        // старой анимации, а доигрывал до пустого места под конец
        StartCoroutine(StopAnimatorWithDelay(0.1f));
    }

    // Переинициализация текстур/надписей
    public void SetVisualData()
    {
        // Every call first turns off the lock, the delivery timer and the sale badge, and then
        // each state turns on only the pieces it needs.
        equipState = armor.EquipState;

        armorName.GetComponent<UILabel>().text = playerArmorPreferences.GetArmorNames()[currentArmorIndex];

        NGUITools.SetActive(armorLock, false);
        NGUITools.SetActive(deliveryTime.gameObject, false);

        NGUITools.SetActive(sale, false);

        // Only the unlocked, locked and delivering states show the armor difference against the
        // worn armor; bought and equipped do not call SetArmorPercentValue.
        switch (armor.EquipState)
        {
            case EquipState.bought:
                armorName.GetComponent<UILabel>().color = colorArmorNamePurchased;
                NGUITools.SetActive(currencyMark, false);
                NGUITools.SetActive(currencyValue, false);
                NGUITools.SetActive(equippedStateObject, false);
                NGUITools.SetActive(backgroundBottom, false);
                NGUITools.SetActive(armorInfo, false);
                break;
            case EquipState.unlocked:
                armorName.GetComponent<UILabel>().color = colorArmorNameNotPurchased;
                NGUITools.SetActive(currencyMark, true);
                NGUITools.SetActive(currencyValue, true);
                NGUITools.SetActive(backgroundBottom, true);
                NGUITools.SetActive(armorInfo, true);

                // Any currency other than bucks gets the OM sprite and colours.
                if (armor.ArmorAttributes.currency == Currency.bucks)
                {
                    currencyMark.GetComponent<UISprite>().spriteName = "currencyCash";
                    currencyValue.GetComponent<UILabel>().color = nGuiScreenArmory.subPreview.colorCurrencyBucks;
                    currencyGlow.GetComponent<UISprite>().color = nGuiScreenArmory.subPreview.colorCurrencyGlowBucks;
                }
                else
                {
                    currencyMark.GetComponent<UISprite>().spriteName = "currencyOm";
                    currencyValue.GetComponent<UILabel>().color = nGuiScreenArmory.subPreview.colorCurrencyOM;
                    currencyGlow.GetComponent<UISprite>().color = nGuiScreenArmory.subPreview.colorCurrencyGlowOM;
                }

                // The unlocked state formats the price through Functions.GetCurrencyFormat, while
                // the locked state below uses plain ToString.
                if (armor.ArmorAttributes.IsSaleActivated(nGuiScreenArmory.PlayerPreferences.CurrentRank))
                {
                    currencyValue.GetComponent<UILabel>().text = Functions.GetCurrencyFormat(armor.ArmorAttributes.PriceAfterSale);
                }
                else
                {
                    currencyValue.GetComponent<UILabel>().text = Functions.GetCurrencyFormat(armor.ArmorAttributes.price);
                }

                // During armor tutorial states after None, up to and including Equip, slot index 1
                // shows "free" instead of its price. The check relies on the order in which the
                // enum values are declared.
                if (ShopTutorialManager.Instance.ArmorState > ShopTutorialManager.ArmorTutorialState.None && ShopTutorialManager.Instance.ArmorState <= ShopTutorialManager.ArmorTutorialState.Equip && currentArmorIndex == 1)
                {
                    currencyValue.GetComponent<UILabel>().text = Localization.Get("free");
                }

                if (armor.ArmorAttributes.IsSaleActivated(nGuiScreenArmory.PlayerPreferences.CurrentRank))
                {
                    NGUITools.SetActive(sale, true);
                    // With salePercent 75, the badge reads "75% " followed by the localized "off".
                    saleLabel.text = armor.ArmorAttributes.salePercent + "% " + Localization.Get("off");
                }

                NGUITools.SetActive(equippedStateObject, false);

                SetArmorPercentValue();

                break;
            case EquipState.locked:
                NGUITools.SetActive(armorLock, true);
                armorName.GetComponent<UILabel>().color = colorArmorNameNotPurchased;
                NGUITools.SetActive(currencyMark, false);
                NGUITools.SetActive(currencyValue, false);
                NGUITools.SetActive(backgroundBottom, false);
                NGUITools.SetActive(armorInfo, true);

                if (armor.ArmorAttributes.currency == Currency.bucks)
                {
                    currencyMark.GetComponent<UISprite>().spriteName = "currencyCash";
                    currencyValue.GetComponent<UILabel>().color = nGuiScreenArmory.subPreview.colorCurrencyBucks;
                    currencyGlow.GetComponent<UISprite>().color = nGuiScreenArmory.subPreview.colorCurrencyGlowBucks;
                }
                else
                {
                    currencyMark.GetComponent<UISprite>().spriteName = "currencyOm";
                    currencyValue.GetComponent<UILabel>().color = nGuiScreenArmory.subPreview.colorCurrencyOM;
                    currencyGlow.GetComponent<UISprite>().color = nGuiScreenArmory.subPreview.colorCurrencyGlowOM;
                }

                if (armor.ArmorAttributes.IsSaleActivated(nGuiScreenArmory.PlayerPreferences.CurrentRank))
                {
                    // The price text is written even though currencyValue was just hidden in this
                    // state.
                    currencyValue.GetComponent<UILabel>().text = armor.ArmorAttributes.PriceAfterSale.ToString();
                }
                else
                {
                    currencyValue.GetComponent<UILabel>().text = armor.ArmorAttributes.price.ToString();
                }

                NGUITools.SetActive(equippedStateObject, false);

                SetArmorPercentValue();

                break;
            case EquipState.delivering:
                NGUITools.SetActive(deliveryTime.gameObject, true);
                armorName.GetComponent<UILabel>().color = colorArmorNameNotPurchased;
                NGUITools.SetActive(currencyMark, false);
                NGUITools.SetActive(currencyValue, false);
                NGUITools.SetActive(backgroundBottom, false);
                NGUITools.SetActive(armorInfo, false);
                NGUITools.SetActive(equippedStateObject, false);

                SetArmorPercentValue();

                break;
            case EquipState.equipped:
                armorName.GetComponent<UILabel>().color = colorArmorNamePurchased;
                NGUITools.SetActive(currencyMark, false);
                NGUITools.SetActive(currencyValue, false);
                NGUITools.SetActive(equippedStateObject, true);
                NGUITools.SetActive(backgroundBottom, true);
                NGUITools.SetActive(armorInfo, false);
                break;
        }
    }

    /// <summary>
    /// Shows how much more or less armor this item gives than the armor worn now. For example, 150
    /// against 120 shows "+30" in the positive colour, while a difference of 0 shows "0" in the
    /// negative colour.
    /// </summary>
    public void SetArmorPercentValue()
    {
        float currentArmorValue = nGuiScreenArmory.PlayerArmorPreferences.CurrentArmor.TotalArmorAttributes.armor;
        float itemArmorValue = armor.TotalArmorAttributes.armor - currentArmorValue;

        if (itemArmorValue > 0)
        {
            armorPercentValue.GetComponent<UILabel>().text = "+" + itemArmorValue;
            armorPercentValue.GetComponent<UILabel>().color = colorPercentValuePositive;
        }
        else
        {
            armorPercentValue.GetComponent<UILabel>().text = itemArmorValue.ToString();
            armorPercentValue.GetComponent<UILabel>().color = colorPercentValueNegative;
        }
    }

    /// <summary>
    /// Each material's _Color becomes white with the given alpha, so any earlier tint on the model
    /// is replaced. Reading renderer.materials gives this renderer its own material instances.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        if (armorGraphics != null)
        {
            Color newColor = Color.white;
            newColor.a = alpha;

            for (int j = 0; j < armorGraphics.renderer.materials.Length; j++)
            {
                armorGraphics.renderer.materials[j].SetColor("_Color", newColor);
            }
        }
    }

    /// <summary>
    /// Returns null when the model's graphics are missing or have been released.
    /// </summary>
    public SkinnedMeshRenderer SkinnedMeshRenderer
    {
        get
        {
            if (armorGraphics != null)
            {
                return armorGraphics.GetComponent<SkinnedMeshRenderer>();
            }
            else
            {
                return null;
            }
        }
    }

    void OnClick()
    {
        // Clicks on an armor that is still being delivered do nothing.
        if (armor.EquipState != EquipState.delivering)
        {
            nGuiScreenArmory.EnterToSubPreview(currentArmorIndex);
        }
    }

    void OnPress(bool isDown)
    {
        // Both pressing and releasing turn on rotation in the sub preview, since isDown is
        // ignored.
        nGuiScreenArmory.subPreview.AllowArmorRotation = true;
    }

    public void StartFadeIn()
    {
        tweenContainer.GetComponent<TweenPosition>().PlayForward();
        tweenContainer.GetComponent<TweenAlpha>().PlayForward();

        // The coroutine is started by name so that StopChangingArmorAlpha can stop it with
        // StopCoroutine, which ends every running copy of that name.
        StartCoroutine("ChangeArmorAlpha");

        // Only a faded-in slot has its collider on, so hidden slots get no clicks.
        collider.enabled = true;
    }

    public void StartFadeOut()
    {
        tweenContainer.GetComponent<TweenPosition>().PlayReverse();
        tweenContainer.GetComponent<TweenAlpha>().PlayReverse();

        StartCoroutine("ChangeArmorAlpha");

        collider.enabled = false;
    }

    // Устанавливает задержку для анимации
    public void SetTweenDelay(float delay)
    {
        // Both tweens get the same delay so that movement and fade stay in step, for example when
        // slots appear one after another.
        tweenContainer.GetComponent<TweenPosition>().delay = delay;
        tweenContainer.GetComponent<TweenAlpha>().delay = delay;
    }

    IEnumerator ChangeArmorAlpha()
    {
        // This loop only ends through StopChangingArmorAlpha or when the behaviour stops.
        while (true)
        {
            // Waiting for the end of the frame reads the alpha after the tweens have updated it in
            // the same frame.
            yield return new WaitForEndOfFrame();
            SetAlpha(tweenContainer.GetComponent<TweenAlpha>().value);
        }
    }

    public void StopChangingArmorAlpha()
    {
        StopCoroutine("ChangeArmorAlpha");
        // One last copy of the alpha makes the model match where the tween stopped.
        SetAlpha(tweenContainer.GetComponent<TweenAlpha>().value);
    }

    public void LerpArmorRotationToOriginAngle()
    {
        StartCoroutine(IE_LerpRotationToOrigin(Quaternion.Euler(0, -20, 0)));
    }
    IEnumerator IE_LerpRotationToOrigin(Quaternion originRotation)
    {
        // Each frame closes 10% of the remaining rotation, until it is within 1 degree of the
        // target.
        while (Quaternion.Angle(armorObject.rotation, originRotation) > 1)
        {
            // Starting from a 40 degree gap, the first frame closes 4 degrees and leaves 36.
            armorObject.rotation = Quaternion.Lerp(armorObject.rotation, originRotation, 0.1f);
            yield return new WaitForEndOfFrame();
        }
    }

    public void StartTweenBottomBarFadeOut()
    {
        // Playing these tweens forward hides the bottom bar, while the FadeIn method below plays
        // them in reverse.
        bottomTweenContainer.GetComponent<TweenPosition>().PlayForward();
        bottomTweenContainer.GetComponent<TweenAlpha>().PlayForward();
    }

    public void StartTweenBottomBarFadeIn()
    {
        bottomTweenContainer.GetComponent<TweenPosition>().PlayReverse();
        bottomTweenContainer.GetComponent<TweenAlpha>().PlayReverse();
    }

    // Удаление брони
    public void Release()
    {
        // The alpha coroutine is stopped before the model is destroyed, so it stops writing to the
        // model's materials. Clearing armorGraphics turns later SetAlpha calls into no-ops.
        StopChangingArmorAlpha();
        armorGraphics = null;
        Destroy(armorObject.gameObject);
    }
}
