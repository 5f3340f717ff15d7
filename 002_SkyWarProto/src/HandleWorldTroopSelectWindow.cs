/*
 * Lets the player choose one of their non-empty troops to send to a map target. The caller passes
 * a delegate as the first open parameter, which supplies the target position and button text and
 * finally receives the chosen troop. On open the window measures the distance from the player's
 * city to the target and lists the troops. Selecting a cell fills in speed, march time, load and
 * the stamina shown against the fixed cost. The attack button checks the troop's map, troop and
 * member states, shows a tip and stops on any blocking state, and otherwise hands the troop to the
 * delegate, whose return value decides whether the window closes.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
public class HandleWorldTroopSelectWindow : BaseWindow
{
    public Text titleTxt;
    public Text destCoorTxt;
    public Text speedTxt;
    public Text distanceTxt;
    public Text loadTxt;
    public Text expendTxt;
    public Text marchTimeTxt;
    public Image icon;
    public Text nameTxt;
    GameObject m_cellPrefab;
    public GameObject noTroopsTipGameObj;
    public ScrollRect troopsScrollView;

    Troop m_selectedTroop;

    /// <summary>
    /// Cell currently highlighted; it is cleared on close so that the next ReloadTroops selects the
    /// first cell again.
    /// </summary>
    BaseSelectableCellView<Troop> m_selectedCell;
    public Button attackBtn;

    float m_distance;

    /// <summary>
    /// The stamina cost from constant 10709 is stored as text for display and parsed back to a
    /// number in UpdateConsume.
    /// </summary>
    string costVIT;

    IHandleWorldTroopSelectWindowDelegate m_delegate;

    public HandleWorldTroopSelectWindow()
    {

    }

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        m_cellPrefab = GameUtils.LoadResource<GameObject>("UI/Item/fuben/TroopItemView.prefab");
        titleTxt.text = TextData.GetText(202025);
        costVIT = ConstantData.GetValue(10709).ToString();
        SetLabel("panel/player/troops_zuobiao/label", TextData.GetText(202020));
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);

        // Without a valid delegate the open stops early, leaving the labels as they were.
        if (theParams.Length == 0)
        {
            Debug.LogError("invalid argument");
            return;
        }
        m_delegate = theParams[0] as IHandleWorldTroopSelectWindowDelegate;
        if (m_delegate == null)
        {
            Debug.LogError("invalid argument");
            return;
        }

        UnityEngine.Vector2 dest = m_delegate.GetTargetPos();
        destCoorTxt.text = GameUtils.FormatCoordinate(dest);

        IntVector2 iv2 = TCoreSystem<WorldSys>.Instance.MyCityInfo.WorldPosition;
        UnityEngine.Vector2 src = new UnityEngine.Vector2(iv2.x, iv2.y);

        m_distance = GameUtils.GetMapDistance(src, dest);
        distanceTxt.text = GameUtils.FormatMapDistance(m_distance); 

        // Resets speed, march time and load to placeholders before the list is rebuilt.
        OnSelectTroop(null);
        ReloadTroops();

        SetLabel("panel/player/Attack_btn/Text", m_delegate.GetSelectButtonText());
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        m_selectedCell = null;
    }

    void OnSelectTroop(Troop tp)
    {
        // A null troop only resets the labels; m_selectedTroop keeps its earlier value.
        if (tp == null)
        {
            marchTimeTxt.text = "???";
            speedTxt.text = "???";
            loadTxt.text = "???";
            return;
        }
        
        m_selectedTroop = tp;

        int speed = tp.GetSpeed();
        speedTxt.text = GameUtils.FormatTroopSpeed(speed);

        // With speed zero the speed label becomes a placeholder and no march time is computed, so
        // the march time label keeps its previous text.
        if(speed == 0)
        {
            speedTxt.text = "???";
        }
        else
        {
            // March time is distance divided by speed, rounded: a distance of 300 at speed 4 gives
            // 75 seconds.
            int secs = Mathf.RoundToInt(m_distance / speed);
            marchTimeTxt.text = GameUtils.FormatLeftTimeStr(secs, 2);
        }

        loadTxt.text = GameUtils.FormatTroopLoad(tp.GetLoads(false));
    }

    void ReloadTroops()
    {
        List<Troop> list = TCoreSystem<TroopSys>.Instance.GetNotEmptyTroops();
        // With no troops the list is hidden, a tip is shown, and the button is disabled, blackened
        // and relabelled.
        if (list == null || list.Count == 0)
        {
            troopsScrollView.gameObject.SetActive(false);
            noTroopsTipGameObj.SetActive(true);
            Text txt = noTroopsTipGameObj.GetComponentInChildren<Text>();
            txt.text = TextData.GetText(201322);
            attackBtn.interactable = false;
            attackBtn.GetComponent<Image>().color = Color.black;
            SetLabel(attackBtn.transform.Find("Text"), TextData.GetText(100095, TextData.GetText(202026)));
            return;
        }
        else
        {
            troopsScrollView.gameObject.SetActive(true);
            noTroopsTipGameObj.SetActive(false);
            attackBtn.interactable = true;
            attackBtn.GetComponent<Image>().color = Color.white;
            SetLabel(attackBtn.transform.Find("Text"), TextData.GetText(202026));
        }
        RectTransform content = troopsScrollView.content;

        // Each old cell gets Clean before it is removed.
        GameUtils.RemoveChildren(content, (GameObject go) =>
        {
            TroopItemView tiv = go.GetComponent<TroopItemView>();
            tiv.Clean();
        });

        for (int i = 0; i < list.Count; i++)
        {
            Troop tp = list[i];
            GameObject go = GameUtils.InstantiateGameObject(m_cellPrefab, troopsScrollView.content);
            TroopItemView tiv = go.GetComponent<TroopItemView>();
            tiv.Render(tp);
            tiv.SetOnSelectListener(OnSelectTroopCell);

            // The first cell is selected automatically only when no cell is selected yet, as after
            // an open.
            if (i == 0 && m_selectedCell == null)
            {
                tiv.OnSelect();
                UpdateConsume(list[i].GetTroopVIT());
            }
        }
    }

    void OnSelectTroopCell(BaseSelectableCellView<Troop> cell,Troop data)
    {
        // Choosing the cell that is already selected does nothing; otherwise the previous cell is
        // deselected before the new troop is shown.
        if(m_selectedCell == cell)
        {
            return;
        }
        if(m_selectedCell != null)
        {
            m_selectedCell.OnDeselect();
        }
        OnSelectTroop(data);

        UpdateConsume(data.GetTroopVIT());

        m_selectedCell = cell;
    }

    private void UpdateConsume(int vit)
    {
        string vitStr = vit.ToString();

        // When stamina is below the cost it is wrapped in text 100081; with cost 10 and stamina 7
        // the wrapped 7 is joined with / and 10.
        if (vit < int.Parse(costVIT))
        {
            vitStr = TextData.GetText(100081, vit.ToString());
        }

        expendTxt.text = TortaDorTools.LinkStr(vitStr, "/", costVIT);
    }

    public void OnClickAttack()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        if (m_selectedTroop != null)
        {
            // A troop not idle on the map is blocked: mining gets its own tip and every other map
            // state gets a shared one.
            if (m_selectedTroop.MapState != MapTroopState.Idle)
            {
                switch (m_selectedTroop.MapState)
                {
                    default:
                        TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1655));
                        return;
                    case MapTroopState.Mineing:
                        TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1654));
                        return;
                }
            }
            // Among non-idle troop states only patrol and patrol-complete are blocked; other
            // non-idle states go on to the delegate without the member check.
            if (m_selectedTroop.State != TroopState.Idle)
            {
                if (m_selectedTroop.State == TroopState.Patrol || m_selectedTroop.State == TroopState.PatrolComplete)
                {
                    TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1653));
                    return;
                }
            }
            else
            {
                TroopMemberState tis = m_selectedTroop.GetMemberState();
                if (tis == TroopMemberState.Tired)
                {
                    TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1651));
                    return;
                }
                else if (tis == TroopMemberState.Wounded)
                {
                    TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1652));
                    return;
                }
            }
            // The delegate's return value decides whether this window closes.
            bool closeWindow = m_delegate.OnSelectTroop(m_selectedTroop);
            if (closeWindow)
            {
                TCoreSystem<UISys>.Instance.CloseWindow(this,true);
            }
        }
    }
}
