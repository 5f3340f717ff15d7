/*
 * Fills one PVE level row by comparing the given level id with the latest level id from
 * PveLevelSys. A lower id shows as cleared with its patrol time, an equal id as current with the
 * uncleared marker, and a higher id as locked with the mask, black lock images and a frozen,
 * blacked-out boss model. The row also loads the boss model and sets the reward icon and its
 * quality frame. Pressing the icon shows a tip for the first drop item, so RenderWithFlag must run
 * first to set that item.
 */
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

public class LevelItemCell : BaseEnhancedSelectableCellView<ResHeroPveLevel>
{
    public Text nameTxt;
    public Text monsterLv;
    public Text CETxt;                  // 战力
    public Text patrolTimeTxt;          // 巡逻耗时
    public Text unclearedTxt;           // 未通关表示
    public Text lockedTxt;              // 未解锁表示
    public Text patrolTxt;              // 可巡逻
    public Image rewardIcon;            // 奖励icon
    public Image  quality;               // 物品品质
    public Transform modelParentTr;
    public Transform maskTr;
    public Image[] lockedImages;

    /// <summary>
    /// Set by RenderWithFlag from the first drop entry, and null before the first render.
    /// </summary>
    private IDisplayableItem m_displayingItem;

    /// <summary>
    /// Cached after the first press, so the tip prefab is loaded once per cell.
    /// </summary>
    private GameObject itemTipViewPrefab;

    protected override void OnStart()
    {
        base.OnStart();
        unclearedTxt.text = TextData.GetText(201305);
        lockedTxt.text = TextData.GetText(201325);
    }

    /// <summary>
    /// The comparison uses levelId, not level.ID: with latest level 5, id 3 is cleared, 5 is
    /// current and 7 is locked.
    /// </summary>
    public void RenderWithFlag(ResHeroPveLevel level, int levelId)
    {
        base.Render(level);
        nameTxt.text = level.Name;
        monsterLv.text = EZFunTools.LinkStr("BOSS level:" + level.MonsterLevel);
        int latestLevelId = TCoreSystem<PveLevelSys>.Instance.GetLatestLevel().ID;
        if (levelId < latestLevelId)
        {
            unclearedTxt.gameObject.SetActive(false);
            lockedTxt.gameObject.SetActive(false);
            patrolTimeTxt.transform.parent.gameObject.SetActive(true);
            patrolTimeTxt.text = EZFunTools.LinkStr("Patrol ",GameUtils.FormatLeftTimeStr(level.Time, 2));
            maskTr.gameObject.SetActive(false);
            // Reset here because the locked branch overwrites this text, and a later render of
            // this cell would otherwise keep the locked branch's text.
            lockedTxt.text = "Locked";
            SetLockImageColor(Color.white);
            nameTxt.text = level.Name;
        }
        else if (levelId == latestLevelId)
        {
            unclearedTxt.gameObject.SetActive(true);
            lockedTxt.gameObject.SetActive(false);
            patrolTimeTxt.transform.parent.gameObject.SetActive(false);
            maskTr.gameObject.SetActive(false);
            lockedTxt.text = "Locked";
            SetLockImageColor(Color.white);
            nameTxt.text = level.Name;
        }
        else
        {
            unclearedTxt.gameObject.SetActive(false);
            lockedTxt.gameObject.SetActive(true);
            patrolTimeTxt.transform.parent.gameObject.SetActive(false);
            maskTr.gameObject.SetActive(true);

            lockedTxt.text = TextData.GetText(100095, "Locked");
            SetLockImageColor(Color.black);
            nameTxt.text = TextData.GetText(100080, level.Name);
        }
        
        m_displayingItem = GetFirstItem();

        ResHero boss = level.GetBoss();
        if (boss != null)
        {
            // Every call loads a new model under modelParentTr.
            GameObject modelGo = boss.LoadUIModel(modelParentTr);
            modelGo.transform.localPosition = new Vector3(boss.PveX, boss.PveY, 0);
            // PveScale is in thousandths: 1500 gives 1.5 on x and y, while z stays 1.
            modelGo.transform.localScale = new Vector3(boss.PveScale * 0.001f, boss.PveScale * 0.001f, 1);
            // Only locked levels freeze the skeleton and tint it black. The other branches leave
            // the model as loaded.
            if (levelId > latestLevelId)
            {
                Spine.Unity.SkeletonGraphic skeletonGraphic = modelGo.GetComponentInChildren<Spine.Unity.SkeletonGraphic>();
                if (skeletonGraphic != null)
                {
                    skeletonGraphic.freeze = true;
                    skeletonGraphic.color = Color.black;
                }
            }
        }
        else
        {
            Debug.LogError("boss hero is null!");
        }

        // render icon & quality
        int itemId = level.DropItem[0].Id;
        // Only DropItem[0] is shown, and GetFirstItem repeats the same lookup.
        ResItem item = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(itemId) as ResItem;
        rewardIcon.sprite = item.GetIconSprite();
        // The frame child name uses qualityID minus one, so qualityID 3 looks up quality_bg_2
        // under this transform.
        int qualityIdx = item.qualityID -1;
        string pathOfChild = "ico_bg/quality_bg_condidates/quality_bg_" + qualityIdx;
        Image img = UIUtility.GetComponentFromChild<Image>(transform, pathOfChild);
        // The frame copies the sprite of that candidate image instead of loading a sprite by path.
        quality.sprite = img.sprite;
     

    }

    /// <summary>
    /// Applies the same colour to every entry in lockedImages.
    /// </summary>
    void SetLockImageColor(Color color)
    {
        for (int i = 0; i < lockedImages.Length; ++i){
            lockedImages[i].color = color;
        }
    }

    public void OnPressDownIcon()
    {
        // 加载奖励物品提示界面 
        if (itemTipViewPrefab == null)
        {
            itemTipViewPrefab = GameUtils.LoadResource<GameObject>("UI/Item/fuben/TipPanel/ResItemTipPanel.prefab");
        }
        // A new tip object is instantiated on each press and shown anchored at the reward icon.
        // OnPressUpIcon closes it using the same rectTransform.
        GameObject go = GameUtils.InstantiateGameObject(itemTipViewPrefab);
        ResTipViewPanel resTip = go.GetComponent<ResTipViewPanel>();
        resTip.Render(m_displayingItem);
        TCoreSystem<TapTipSys>.Instance.ShowTip(rewardIcon.rectTransform, go, Vector2.zero);
    }

    // 松开退下物品详情面板
    public void OnPressUpIcon()
    {
        TCoreSystem<TapTipSys>.Instance.CloseTip(rewardIcon.rectTransform);
    }

    /// <summary>
    /// Pairs the first drop item with the count BagSys reports for it. It reads m_data, not a
    /// parameter.
    /// </summary>
    Goods GetFirstItem()
    {
        int itemId = m_data.DropItem[0].Id;
        ResItem item = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(itemId) as ResItem;
        int itemNum = TCoreSystem<BagSys>.Instance.GetItemNumByID(item.ID);
        Goods goods = new Goods(item,itemNum);
        return goods;
    }
}
