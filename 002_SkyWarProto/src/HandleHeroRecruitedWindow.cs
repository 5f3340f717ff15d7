/*
 * Shows the result of one hero recruitment, either a hero or a piece of equipment, after an intro
 * animation. OnOpenWindow accepts either a recruit response or a bare id. It picks the long or
 * short animation set, then starts the DelayToShowReward coroutine. The coroutine plays the chosen
 * Spine animation, fills in the reward panels through InitRewards and InitStone, and only then
 * lets the background take clicks. m_skip_anim must be set before the coroutine starts, because
 * m_cur_anim reads it to choose between LongAnim and ShortAnim.
 */
using System.Collections.Generic;
using UnityEngine;
using zenrelin;
using EZFun;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 招募到的英雄或者装备界面
/// </summary>
public class HandleHeroRecruitedWindow : BaseWindow
{
    /// <summary>
    /// Recruit result being shown; InitRewards and InitStone read it after the intro delay, so it
    /// must be assigned before the coroutine starts.
    /// </summary>
    private SkyWarProto.CSHeroRecruitRsp m_data;
    public RecruitedWindowParam LongAnim;
    public RecruitedWindowParam ShortAnim;

    public Image CloseBg;

    /// <summary>
    /// Seconds after the rewards appear before a click on the background can close the window.
    /// </summary>
    public float DelayCloseable = 1;
    /// <summary>
    /// Resolves on every read, so changing m_skip_anim after the coroutine starts would switch the
    /// set it uses midway.
    /// </summary>
    private RecruitedWindowParam m_cur_anim { get { return m_skip_anim ? ShortAnim : LongAnim; } }

    private bool m_skip_anim = false;
    /// <summary>
    /// Last state of the skip toggle, copied in by SetSkipFlag; it only applies when a full recruit
    /// response is opened.
    /// </summary>
    bool skipFlag;
    public override void OnWillOpenWindow(params object[] theParams)
    {
        base.OnWillOpenWindow(theParams);

        // The top bar is hidden while this window is open; OnPointerClick reopens it when the
        // window closes.
        TCoreSystem<UISys>.Instance.CloseWindow("zhuchangjing/TopBarWindow", true);
    }
    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        if (theParams.Length > 0)
        {
            // Clears every quality effect left over from a previous opening before a new reward
            // picks one.
            ClearBackgroundFx();
            // A non-response argument yields null here and is then read as a plain item id.
            m_data = theParams[0] as SkyWarProto.CSHeroRecruitRsp;
            if (null == m_data)
            {
                m_data = new SkyWarProto.CSHeroRecruitRsp();
                // When only an id is passed, there are no soul stones and the short animation is
                // forced, so the skip toggle is hidden.
                m_data.iHeroRecurited = (int)theParams[0];

                m_skip_anim = true;
                SetActive(Find("Panel/skip"),false);
            }else
            {
                m_skip_anim = skipFlag;
                SetActive(Find("Panel/skip"),true);
            }
            if (m_skip_anim)
            {
                SetActive(Find("short_anim"), true);
                SetActive(Find("long_anim"), false);
            }else
            {
                SetActive(Find("short_anim"), false);
                SetActive(Find("long_anim"), true);
            }
            // StartCoroutine runs the body up to its first yield at once, so Panel is already
            // active when the next lines hide the hero and equip panels until the delay ends.
            StartCoroutine(DelayToShowReward());
            SetActive(m_cur_anim.Shanguang, true);
            SetActive(Find("Panel/equip"), false);
            SetActive(Find("Panel/hero"), false);
        }
        TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.HERO_RECRUIT, 1.0f);
    }

    /// <summary>
    /// Blocks background clicks while the intro plays. After DelayHideChouJiang it fills the
    /// rewards and moves the animation 2000 units along x. It then sets TimeScale to 50 so the rest
    /// of the animation finishes almost at once. After DelayCloseable more seconds it restores
    /// clicks on CloseBg.
    /// </summary>
    System.Collections.IEnumerator DelayToShowReward()
    {
        SetActive(Find("Panel"), true);
        m_cur_anim.Choujiang.localPosition = Vector3.zero;
        Spine.AnimationState anim = m_cur_anim.Choujiang.GetComponentInChildren<Spine.Unity.SkeletonAnimation>().AnimationState;
        anim.SetAnimation(0, m_cur_anim.AnimName, false);
        anim.TimeScale = 1;
        this.CloseBg.raycastTarget = false;
        yield return new WaitForSeconds(m_cur_anim.DelayHideChouJiang);
        InitRewards();
        InitStone();
        m_cur_anim.Choujiang.localPosition = new Vector3(2000, 0, 0);
        anim.TimeScale = 50;
        yield return new WaitForSeconds(DelayCloseable);

        this.CloseBg.raycastTarget = true;

    }

    /// <summary>
    /// Shows the rewards at once with no animation wait, using the same filling steps as the
    /// coroutine.
    /// </summary>
    void ShowReward()
    {
        SetActive(Find("Panel"), true);
        m_cur_anim.Choujiang.localPosition = new Vector3(2000, 0, 0);
        InitRewards();
        InitStone();
    }
    public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
    {

        string name = sender.name;
        switch (sender.name) {
            // The three names fall through to one close path: play the close sound, close this
            // window and reopen the top bar.
            case "close_bg":
            case "close_btn":
            case "confirm":
                TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
                TCoreSystem<UISys>.Instance.CloseWindow(this);
                TCoreSystem<UISys>.Instance.OpenWindow("zhuchangjing/TopBarWindow", true, UILayer.FrontDynamic);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Picks the panel from the id range: 1 to 999 shows a hero, and 100000 to 9999999 shows
    /// equipment. Any other id leaves both panels as they are, so after OnOpenWindow both stay
    /// hidden. For example, id 150000 goes to InitEquip.
    /// </summary>
    void InitRewards()
    {
        Transform equip_info = Find("Panel/equip");
        Transform hero_info = Find("Panel/hero");
        if(1 <= m_data.iHeroRecurited && m_data.iHeroRecurited <= 999)
        {
            SetActive(hero_info, true);
            SetActive(equip_info, false);
            InitHero(hero_info);
        }else if(100000 <= m_data.iHeroRecurited && m_data.iHeroRecurited <= 9999999)
        {
            SetActive(hero_info, false);
            SetActive(equip_info, true);
            InitEquip(equip_info);
        }
    }
    /// <summary>
    /// 初始化装备
    /// </summary>
    void InitEquip(Transform root)
    {
        ResEquipment equip = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipmentList>(m_data.iHeroRecurited) as zenrelin.ResEquipment;
        // The suit entry is looked up by the equipment's qualityID and only supplies the quality
        // name label.
        ResEquipSuit suit = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipSuitList>(equip.qualityID) as zenrelin.ResEquipSuit;
        LoadIcon(root.Find("ico"), "EquipmentIcons/", equip.GetIconRelativePath());
        Transform ico_glow = root.Find("ico_glow");
        // The glow copy uses the same icon, tinted with the quality colour on both the image and
        // its outline.
        LoadIcon(ico_glow, "EquipmentIcons/", equip.GetIconRelativePath());
        Color c = equip.GetQualityColor();
        ico_glow.GetComponent<Image>().color = c;
        ico_glow.GetComponent<Outline>().effectColor = c;
        LoadIcon(root.Find("quality"), "Quality/", "quality_" + HeroQuality.GetQualityAdv(equip.qualityID));
        SetLabel(root.Find("quality_name"), suit.QualityDes);
        SetLabel(root.Find("info/Name"), EZFunTools.LinkStr(equip.name, " Lv.", equip.level.ToString()).AddQualityColor(HeroQuality.GetQualityAdv(equip.qualityID)));
        SetLabel(root.Find("zdl/Text"), equip.score.ToString());
        // The effect index is one less than the quality level, so level 1 selects child 0.
        SetBackgroundFx(HeroQuality.GetQualityAdv(equip.qualityID) -1);

    }
    /// <summary>
    /// 初始化英雄
    /// </summary>
    void InitHero(Transform root)
    {
        // Skill[1], the second skill of the star config, supplies the skill name, icon and
        // description shown below.
        Hero hero = new Hero(m_data.iHeroRecurited);
        ResHeroHome home = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroHomeList>(hero.m_id_cfg.Home) as zenrelin.ResHeroHome;
        ResHeroRace race = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroRaceList>(hero.m_id_cfg.Race) as zenrelin.ResHeroRace;
        ResBuff buff = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuffList>(hero.m_star_cfg.Skill[1].id) as zenrelin.ResBuff;

        LoadIcon(root.Find("home"), "Hero/HomeBGIcons/", home.Icon);
        LoadIcon(root.Find("quality/bg/race"), "Hero/RaceBigIcons/", race.Icon);
        SetLabel(root.Find("quality/name"), hero.m_id_cfg.Name.AddQualityColor(HeroQuality.GetQualityAdv(hero.m_id_cfg.QualityID)));

        SetLabel(root.Find("skill/name"), hero.m_star_cfg.Skill[1].name);
        LoadIcon(root.Find("skill/ico"), "Hero/HeroSkill/", buff.skill_icon);
        LoadIcon(root.Find("quality"), "Quality/", "quality_" + HeroQuality.GetQualityAdv(hero.m_id_cfg.QualityID));
        SetLabel(root.Find("skill/details"), buff.describe);
        UIUtility.SetHeroModelIcon(root.Find("model"), hero.m_id_cfg.Model);
        SetBackgroundFx(HeroQuality.GetQualityAdv(hero.m_id_cfg.QualityID) - 1);
    }

    /// <summary>
    /// Shows only the child of Panel/fx at position index and hides the rest. It toggles a child
    /// only when its state differs. With 4 children and index 2, only the third is shown. An index
    /// outside 0 to childCount-1, such as -1, leaves all of them hidden.
    /// </summary>
    void SetBackgroundFx(int index)
    {
        Transform fx = Find("Panel/fx");
        for (int i = 0; i < fx.childCount; i++)
        {
            if (i == index)
            {
                if (!fx.GetChild(i).gameObject.activeSelf)
                    fx.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                if (fx.GetChild(i).gameObject.activeSelf)
                    fx.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    void ClearBackgroundFx()
    {
        Transform fx = Find("Panel/fx");
        for (int i = 0; i < fx.childCount; i++)
        {
            if (fx.GetChild(i).gameObject.activeSelf)
            {
                fx.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 初始化碎片，或者英雄技能
    /// </summary>
    void InitStone()
    {
        // Both paths sit under the hero panel, so soul stones replace the skill block there.
        Transform stone = Find("Panel/hero/soul_stone");
        Transform skill = Find("Panel/hero/skill");
        // Soul stones are shown only when the response has them with a positive count. Otherwise
        // the skill block is shown instead.
        if(null != m_data.stSoulStone && 0 < m_data.stSoulStone.inum)
        {
            SetActive(stone, true);
            SetActive(skill, false);
            ResItem item = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(m_data.stSoulStone.iid) as zenrelin.ResItem;
            // If the item id has no table entry, the stone panel stays active but keeps its
            // previous icon and text.
            if (null != item)
            {
                LoadIcon(stone.Find("ico"), "ResourceItem/", item.icon);
                ShowChild(stone.Find("quality"), item.qualityID.ToString());
                SetLabel(stone.Find("name"), item.GetColorName() + " x " + m_data.stSoulStone.inum);
            }
        }else
        {
            SetActive(stone, false);
            SetActive(skill, true);
        }
    }

    /// <summary>
    /// Meant as a toggle callback; the value takes effect on the next opening with a full response.
    /// </summary>
    public void SetSkipFlag(Toggle toggle)
    {
        skipFlag = toggle.isOn;
    }

    /// <summary>
    /// One animation set: the Spine holder, the flash object, the wait before rewards appear and
    /// the animation to play.
    /// </summary>
    [System.Serializable]
    public struct RecruitedWindowParam
    {
        public Transform Choujiang;
        public Transform Shanguang;
        public float DelayHideChouJiang;
        public string AnimName;
    }
}
