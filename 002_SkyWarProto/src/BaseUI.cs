/*
 * Base class for UI panels: Unity's Awake and Start are forwarded to overridable OnAwake and
 * OnStart, and the default OnStart fills the ContentTexts labels from TextData by their IDs. It
 * declares empty virtual handlers for pointer, drag, selection, scroll, move, submit and cancel
 * events, each of which also receives a sender object and extra data. The other helpers find
 * children relative to this transform and mostly hand the work to UIUtility, or attach handlers to
 * Button clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class BaseUI : MonoBehaviour
{
    #region MonoBehaviour methods

    private void Awake()
    {
        OnAwake();
    }

    private void Start()
    {
        OnStart();
    }

    #endregion

    /// <summary>
    /// The virtual void OnAwake.
    /// </summary>
    protected virtual void OnAwake() { }

    /// <summary>
    /// The virtual void OnStart.
    /// </summary>
    protected virtual void OnStart()
    {
        // InitConstantText is private and is called only from here, so an override that skips
        // base.OnStart() leaves the ContentTexts labels unfilled.
        InitConstantText();
    }

    /// <summary>
    /// Handlers of this type get the Transform of the button that was clicked, so one method can
    /// serve several buttons and tell them apart.
    /// </summary>
    protected delegate void ClickFunc(Transform trans);
    protected delegate void ClickFuncNoArg();

    #region UITrigger triggered methods

    /// <summary>
    /// Default no-ops: a subclass overrides only the events it handles.
    /// </summary>
    public virtual void OnPointerEnter(PointerEventData eventData, GameObject sender, object data) { }
    public virtual void OnPointerExit(PointerEventData eventData, GameObject sender, object data) { }
    public virtual void OnDrag(PointerEventData eventData, GameObject sender, object data) { }
    public virtual void OnDrop(PointerEventData eventData, GameObject sender, object data) { }
    public virtual void OnPointerDown(PointerEventData eventData, GameObject sender, object data) { }
    public virtual void OnPointerUp(PointerEventData eventData, GameObject sender, object data) { }
    public virtual void OnPointerClick(PointerEventData eventData, GameObject sender, object data) { }
    public virtual void OnSelect(BaseEventData eventData, GameObject sender, object data) { }
    public virtual void OnDeselect(BaseEventData eventData, GameObject sender, object data) { }
    public virtual void OnScroll(PointerEventData eventData, GameObject sender, object data) { }
    public virtual void OnMove(AxisEventData eventData, GameObject sender, object data) { }
    public virtual void OnUpdateSelected(BaseEventData eventData, GameObject sender, object data) { }
    public virtual void OnInitializePotentialDrag(PointerEventData eventData, GameObject sender, object data) { }
    public virtual void OnBeginDrag(PointerEventData eventData, GameObject sender, object data) { }
    public virtual void OnEndDrag(PointerEventData eventData, GameObject sender, object data) { }
    public virtual void OnSubmit(BaseEventData eventData, GameObject sender, object data) { }
    public virtual void OnCancel(BaseEventData eventData, GameObject sender, object data) { }

    #endregion

    /// <summary>
    /// Pairs a text ID with the Text component that shows it; because it is serializable, the
    /// public array of these can be filled in Unity's Inspector.
    /// </summary>
    [System.Serializable]
    public class ConstantText
    {
        public int TextID;
        public Text Component;
    }

    public ConstantText[] ContentTexts;

    private void InitConstantText()
    {
        // A null or empty array means there are no constant labels; entries whose Component is
        // unset are skipped one at a time below.
        if (ContentTexts == null || ContentTexts.Length <= 0)
        {
            return;
        }

        foreach (ConstantText constant in ContentTexts)
        {
            if (constant.Component == null)
            {
                continue;
            }

            // Text is set once at Start; changes to ContentTexts made afterwards are not shown
            // unless this method runs again.
            constant.Component.text = TextData.GetText(constant.TextID);
        }
    }

    #region Wrapped methods

    /// <summary>
    /// The path is relative to this transform, for example "Panel/Close"; a missing child gives
    /// null, which SetActive passes on to UIUtility.
    /// </summary>
    public Transform Find(string name)
    {
        return transform.Find(name);
    }

    public void SetLabel(Transform trans, string label)
    {
        UIUtility.SetLabel(trans, label);
    }

    public void SetLabel(Text text, string label)
    {
        UIUtility.SetLabel(text, label);
    }

    public void SetLabel(string relativePath, string labelTxt)
    {
        Transform tr = transform.FindChild(relativePath);

        // After logging, execution continues and the null transform still goes to
        // UIUtility.SetLabel, unlike the path overloads of RegistBtnAction and LoadIcon, which
        // return.
        if (null == tr)
        {
            Debug.LogError("tr is null:"+ relativePath);
        }

        SetLabel(tr, labelTxt);
    }

    public void SetFilled(Transform trans, float filled_value)
    {
        UIUtility.SetFilled(trans, filled_value);
    }

    public void SetStar(Transform trans, int star_level)
    {
        UIUtility.SetStar(trans, star_level);
    }

    public void SetActive(Transform trans, bool state)
    {
        UIUtility.SetActive(trans, state);
    }

    public void SetActive(string relativePath, bool state)
    {
        SetActive(Find(relativePath), state);
    }

    public void ShowChild(Transform trans, string name)
    {
        UIUtility.ShowChild(trans, name);
    }

    public void ShowChild(Transform trans, int count)
    {
        UIUtility.ShowChild(trans, count);
    }

    /// <summary>
    /// Only logs an error when trans is null or has no Button. Listeners are added and never
    /// replaced, so registering the same button twice makes each click run the handler twice.
    /// </summary>
    protected void RegistBtnAction(Transform trans, ClickFunc onclick)
    {
        if (null == trans)
        {
            Debug.LogError("RegistBtnAction get a null trans!!!");
            return;
        }

        Button btn = trans.GetComponent<Button>();
        if (null == btn)
        {
            Debug.LogError("RegistBtnAction get a trans without Button component!!!");
            return;
        }

        // The lambda captures trans, and that is how the ClickFunc handler learns which button
        // fired.
        btn.onClick.AddListener(() => {
            onclick(trans);
        });
    }

    protected void RegistBtnAction(string relativePath, ClickFunc onclick)
    {
        Transform t = transform.FindChild(relativePath);
        if (null == t)
        {
            Debug.LogError("tr == null");
            return;
        }

        RegistBtnAction(t, onclick);
    }

    protected void RegistBtnAction(Transform trans, UnityEngine.Events.UnityAction onclick)
    {
        if (null == trans)
        {
            Debug.LogError("RegistBtnAction get a null trans!!!");
            return;
        }

        Button btn = trans.GetComponent<Button>();
        if (null == btn)
        {
            Debug.LogError("RegistBtnAction get a trans without Button component!!!");
            return;
        }

        btn.onClick.AddListener(() => onclick());
    }

    protected void RegistBtnAction(string relativePath, UnityEngine.Events.UnityAction onclick)
    {
        Transform t = transform.FindChild(relativePath);
        if (null == t)
        {
            Debug.LogError("tr == null");
            return;
        }

        RegistBtnAction(t, onclick);
    }

    //------------------------  load some prefabs -------------------------//
    protected void SetBuildingModelIcon(Transform parent_trans, string building_name)
    {
        UIUtility.SetBuildingModelIcon(parent_trans, building_name);
    }

    protected void SetHeroModelIcon(Transform parent_trans, string hero_icon)
    {
        UIUtility.SetHeroModelIcon(parent_trans, hero_icon);
    }

    protected void LoadHeroIcon(Transform trans, int hero_id)
    {
        if (null == trans)
        {
            return;
        }

        // Looks up the hero row by hero_id in the loaded tables; when the result is null or not a
        // ResHero, no icon is loaded and nothing is logged.
        zenrelin.ResHero baseData = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResHeroList>(hero_id) as zenrelin.ResHero;

        if (baseData != null)
        {
            // The icon is loaded from the "Hero/HeroIcons/" folder under the row's Icon name,
            // through UIUtility.LoadIcon.
            LoadIcon(trans, "Hero/HeroIcons/", baseData.Icon);
        }
    }

    protected void LoadIcon(Transform trans, string path, string name)
    {
        UIUtility.LoadIcon(trans, path, name);
    }

    protected void LoadIcon(Image image, string path, string name)
    {
        UIUtility.LoadIcon(image, path, name);
    }

    protected void LoadIcon(string relativePath, Sprite sprite)
    {
        Transform tr = transform.FindChild(relativePath);

        if (null == tr)
        {
            Debug.LogError("tr is null");
            return;
        }

        LoadIcon(tr, sprite);
    }

    protected void LoadIcon(Transform trans, Sprite iconSprite)
    {
        // trans must be non-null and must carry an Image component; neither is checked here.
        trans.GetComponent<Image>().sprite = iconSprite;
    }

    protected T GetComponentFromChild<T>(string relativePath) where T : Component
    {
        return UIUtility.GetComponentFromChild<T>(this.transform, relativePath);
    }

    protected T GetComponentFromChild<T>(Transform trans, string relativePath) where T : Component
    {
        return UIUtility.GetComponentFromChild<T>(trans, relativePath);
    }

    /// <summary>
    /// Disables the Button and UITrigger components rather than the GameObject, so the control
    /// stays visible but stops reacting; state false grays every Image, and state true passes false
    /// to SetImageGray to restore them.
    /// </summary>
    protected void SetBtnState(Transform trans, bool state)
    {
        Button btn = trans.GetComponent<Button>();
        if (btn != null)
        {
            btn.enabled = state;
        }

        UITrigger trigger = trans.GetComponent<UITrigger>();
        if (trigger != null)
        {
            trigger.enabled = state;
        }
        // GetComponentsInChildren also returns the Image on trans itself, and by default it skips
        // inactive children, which keep their current color.
        Image[] img = trans.GetComponentsInChildren<Image>();
        if (img != null)
        {
            for (int i = 0; i < img.Length; i++)
            {
                UIUtility.SetImageGray(img[i], !state);
            }
        }
    }

    #endregion
}
