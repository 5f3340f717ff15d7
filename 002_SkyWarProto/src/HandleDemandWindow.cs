/*
 * Window for one hero's demand for an equipment item. OnOpenWindow takes a Demand as its first
 * parameter, fills the labels, stores the demand in m_demand and subscribes to pick and trade-buy
 * events. Those events redraw the window through ShowDemand until OnCloseWindow unsubscribes.
 * ShowDemand picks one of two button groups by whether the player owns the item. Submit and refuse
 * send requests to DemandSystem; their callbacks close the window and walk the hero's actor away,
 * destroying it when the walk ends. Build and translate send the player to the equipment factory
 * window or the trade buy window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using zenrelin;
using SGame;

public class HandleDemandWindow : BaseWindow, IExecuteLastWindowFunc
{
    public Text titleTxt;
    public Text waitBtnTxt;
    public Text refuseBtnTxt;
    public Text buildBtnTxt;
    public Text translateBtnTxt;
    public Text submitBtnTxt;

    public Text talkTxt;
    public Image equipIcon;
    public Image equipGlow;
    public Text equipNameTxt;
    public Text equipNumTxt;
    public Text equipLvTxt;
    public Text expTxt;
    public Text coinTxt;
    public GameObject equipExistDisplayBtns;
    public GameObject equipNotExistDisplayBtns;


    public Image heroHomeIcon;
    public Text heroNameTxt;
    public Text heroLvTxt;
    public Text heroTalkTxt;
    public Transform heroModelTr;
    public Image qualityBg;
    public Image qualityHeroNameBg;
    /// <summary>
    /// The demand being shown; it is set on open and used by every button and event handler.
    /// </summary>
    Demand m_demand;
    /// <summary>
    /// Start point of the reward fly-in effect in OnClickSubmit, found once when the window is
    /// created.
    /// </summary>
    Transform m_collectCoinStartTr;
    Transform m_collectExpStartTr;

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        RegistBtnAction("bg/btn_close", OnClickCloseBtn);
        m_collectCoinStartTr = Find("right/EquipmentItem/gold/ico");
        m_collectExpStartTr = Find("right/EquipmentItem/exp/ico");
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);

        // With no parameters, the window stays open with no demand set and no listeners added.
        if (theParams == null || theParams.Length == 0)
        {
            Debug.LogError("params is null");
            return;
        }
        this.titleTxt.text = TextData.GetText(201901);
        this.waitBtnTxt.text = TextData.GetText(201902);
        this.refuseBtnTxt.text = TextData.GetText(201903);
        this.buildBtnTxt.text = TextData.GetText(201904);
        this.translateBtnTxt.text = TextData.GetText(201906);
        this.submitBtnTxt.text = TextData.GetText(201905);
        Demand demand = theParams[0] as Demand;
        // ShowDemand works from its argument, but m_demand must be assigned before the quality
        // lookups below read it.
        ShowDemand(demand);
        this.m_demand = demand;
        int qualityIndex = zenrelin.ResEquipment_ext.GetQualityColorIndex(m_demand.DemandGoods.Equip.Equip);
        // The quality index picks a hidden template child: index 2 reads
        // right/EquipmentItem/quality_bg_condidates/quality_bg_2, and its sprite is copied onto
        // qualityBg.
        string imgPath = "right/EquipmentItem/quality_bg_condidates/quality_bg_" + qualityIndex;
        Image sprTmp = UIUtility.GetComponentFromChild<Image>(this.transform, imgPath);
        this.qualityBg.sprite = sprTmp.sprite;

        // This reuses the icon sprite that ShowDemand just assigned, tinted and outlined with the
        // quality color, so it must come after ShowDemand.
        this.equipGlow.sprite = this.equipIcon.sprite;
        Color color = zenrelin.ResEquipment_ext.GetQualityColor(m_demand.DemandGoods.Equip.Equip);
        this.equipGlow.color = color;
        this.equipGlow.GetComponent<Outline>().effectColor = color;

        // Both events redraw the demand so the owned count and the buttons stay current;
        // OnCloseWindow removes them again.
        TCoreSystem<EventSys>.Instance.AddListener<UserEquipmentPickedEvent>(OnUserEquipmentPickedEvent);
        TCoreSystem<EventSys>.Instance.AddListener<TradeBuySuccessEvent>(OnTradeBuySuccessEvent);
    }

    /// <summary>
    /// Redraws everything that depends on inventory and the hero. It runs on open and on each
    /// subscribed event, so every redraw also replays the hero's talk sound and reloads the hero
    /// model.
    /// </summary>
    void ShowDemand(Demand demand)
    {
        UserEquipment equip = demand.DemandGoods.Equip;
        int num = TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(equip.Equip);
        this.equipIcon.sprite = demand.DemandGoods.GetIcon();
        this.equipNameTxt.text = UIUtility.AddQualityColor(equip.Equip.name, equip.Equip.qualityID);

        // The owned count uses a different text entry when it is zero or less.
        this.equipNumTxt.text = num <= 0 ? TextData.GetText(100081, num.ToString()) : TextData.GetText(100080, num.ToString());
        this.equipLvTxt.text = UIUtility.AddQualityColor(EZFunTools.LinkStr("Lv.", equip.Equip.level), equip.Equip.qualityID);
        // The shown coin reward is the base reward scaled by a decoration buff, then truncated:
        // 100 coins with a buff of 0.155 gives 115.5, shown as 115.
        this.coinTxt.text = ((int)((float)demand.RewardCoin * (1 + TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(31)))).ToString();
        this.expTxt.text = demand.RewardExp.ToString();
        // 需求数量大于0 展示的是handle , 小于等于0 展示 refuse
        if (num > 0)
        {
            equipExistDisplayBtns.SetActive(true);
            equipNotExistDisplayBtns.SetActive(false);
        }
        else
        {
            equipExistDisplayBtns.SetActive(false);
            equipNotExistDisplayBtns.SetActive(true);
        }
        PHero pHero = TCoreSystem<HeroSys>.Instance.GetHeroWithUID(demand.Id);
        ResHero hero = TCoreSystem<HeroSys>.Instance.GetHeroConfig(demand.Id);
        //播放英雄首次请求语音
        TCoreSystem<AudioSystem>.Instance.PlayHeroTalkSound(hero.Name);
        // Hero quality IDs start at 1 here, so quality 1 maps to quality_bg_0.
        int bgIndex = hero.QualityID - 1;
        string imgPath = "left/quality_bg_condidates/quality_bg_" + bgIndex;
        Image sprTmp = UIUtility.GetComponentFromChild<Image>(this.transform, imgPath);
        this.qualityHeroNameBg.sprite = sprTmp.sprite;

        int homeId = hero.Home;
        zenrelin.ResHeroHome homeData = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResHeroHomeList>(homeId) as zenrelin.ResHeroHome;
        this.heroHomeIcon.sprite = GameUtils.LoadUISprite("Hero/HomeIcons/" + homeData.Icon);
        this.heroNameTxt.text = hero.Name;
        // When GetHeroWithUID finds no player hero, the level shown comes from a constant table
        // value.
        if (pHero == null)
        {
            this.heroLvTxt.text = EZFunTools.LinkStr("LV", ".", ConstantData.GetValue(10429));
        }
        else
        {
            this.heroLvTxt.text = EZFunTools.LinkStr("LV", ".", pHero.data.m_level);
        }

        this.heroTalkTxt.text = hero.talkDemand;
        this.heroModelTr.gameObject.SetActive(true);
        hero.LoadUIModel(this.heroModelTr);
        // The model is placed at the per-hero offsets from the hero config.
        this.heroModelTr.localPosition = new Vector3(hero.InquiryX, hero.InquiryY);
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        TCoreSystem<EventSys>.Instance.RemoveListener<UserEquipmentPickedEvent>(OnUserEquipmentPickedEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<TradeBuySuccessEvent>(OnTradeBuySuccessEvent);
        heroModelTr.gameObject.SetActive(false);
    }


    void OnUserEquipmentPickedEvent(UserEquipmentPickedEvent evt)
    {
        ShowDemand(m_demand);
    }

    void OnTradeBuySuccessEvent(TradeBuySuccessEvent evt)
    {
        ShowDemand(m_demand);
    }

    public void OnClickWait()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // Waiting only closes the window; the demand and the hero actor are left as they are.
        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }

    public void OnClickRefuse()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // In the callback the window closes. The hero's actor goes idle, drops its demand bubble,
        // says a random refusal line and walks to the exit, and it is destroyed only when that
        // walk finishes.
        TCoreSystem<DemandSystem>.Instance.RequestRefuseDemand(m_demand, (bool succ, string errmsg) =>
        {
            TCoreSystem<UISys>.Instance.CloseWindow(this, true);
            HeroActor actor = TCoreSystem<ActorManager>.Instance.GetActorByID<HeroActor>(m_demand.Id);
            ResHero hero = TCoreSystem<HeroSys>.Instance.GetHeroConfig(m_demand.Id);
            string talk = hero.GetRandomTalk_Refused();
            actor.HeroViewComponent.PlayAnimation("idle");
            actor.HideDemand();
            actor.Talk(talk);
            actor.WalkToExitPosition(() =>
             {
                 actor.HideTalk();
                 ActorFactory<HeroActor>.Instance.DestroyActor(actor.m_SerialID);
             });
        });
    }

    public void OnClickSubmit()
    {
        // No click sound plays before the request; one plays only on failure, together with the
        // error tip.
        TCoreSystem<DemandSystem>.Instance.RequestSubmitDemand(m_demand, (bool succ, string errmsg, List<Goods> rewards) =>
        {
            if (!succ)
            {
                TCoreSystem<UISys>.Instance.ShowTip("ERROR:" + errmsg);
                TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
            }
            else
            {
                // Unity's null check: if the window was destroyed while the request was pending,
                // nothing else runs.
                if (this == null)
                {
                    return;
                }
                // At least two rewards are expected. With fewer, only an error is logged, and the
                // window still closes and the hero still leaves.
                if (rewards.Count < 2)
                {
                    Debug.LogError("invalid reward data, need coin、exp");
                }
                else
                {
                    // Each reward flies from the coin icon position, using its own resource type,
                    // count and icon.
                    for(int i = 0;i<rewards.Count;i++)
                    {
                        ResourceCollectSys.ResType _resType = TCoreSystem<ResourceCollectSys>.Instance.ResTypeFromItemID(rewards[i].Item.ID);
                        TCoreSystem<ResourceCollectSys>.Instance.ShowCollectEffect(_resType, m_collectCoinStartTr, rewards[i].Count, rewards[i].GetIcon());
                    }                  
                }

                TCoreSystem<UISys>.Instance.CloseWindow(this, true);
                HeroActor actor = TCoreSystem<ActorManager>.Instance.GetActorByID<HeroActor>(m_demand.Id);
                ResHero hero = TCoreSystem<HeroSys>.Instance.GetHeroConfig(m_demand.Id);
                string talk = hero.GetRandomTalk_Satisfied();
                actor.HideDemand();
                actor.Talk(talk);
                // Unlike a refused hero, a satisfied hero walks to the entry position before its
                // actor is destroyed.
                actor.WalkToEntryPosition(() =>
                 {
                     actor.HideTalk();
                     ActorFactory<HeroActor>.Instance.DestroyActor(actor.m_SerialID);
                 });

                AppsFlyerMgr.AFEvent(AppsFlyerEvent.seekpurchase);
                TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.HERO_INQUIRY);

                // Publishes a hero tip refresh event once the demand has been met.
                RefreshHeroTipEvent evt = GameEvents.Get<RefreshHeroTipEvent>();
                TCoreSystem<EventSys>.Instance.Publish(evt);

            }
        });
    }

    /// <summary>
    /// 建造(没该建筑提示，弹出江湖匠人需要的装备)
    /// </summary>
    public void OnClickBuild()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        ResEquipment equipCfg = this.m_demand.DemandGoods.Equip.Equip;
        int equipType = equipCfg.type;
        Building equipFactory = TCoreSystem<BuildingSys>.Instance.GetEquipmentFactory(equipType);
        // With no factory for this equipment type, a tip names the building that is needed.
        if (equipFactory == null)
        {
            string name = TCoreSystem<BuildingSys>.Instance.GetEquipmentBuildingName(equipType);
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201908, name));
        }
        else
        {
            // A factory covers equipment up to ten levels per factory level plus ten. At factory
            // level 2, equipment up to level 30 opens the factory window, while level 31 shows a
            // tip.
            if (equipCfg.level > (equipFactory.Info.Level + 1) * 10)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201907, equipCfg.name));
            }
            else
            {
                // Opens the factory window focused on the demanded item and its type, then closes
                // this window.
                HandleEquipmentFactoryWindow.OpenParams openParams = new HandleEquipmentFactoryWindow.OpenParams();
                openParams.JumpToEquipId = equipCfg.ID;
                openParams.LocateEquipType = equipType;
                TCoreSystem<UISys>.Instance.OpenWindow("zhizao/zhizao_window", true, UILayer.Dynamic, equipFactory, openParams);
                TCoreSystem<UISys>.Instance.CloseWindow(this, true);
            }
        }
    }


    /// <summary>
    /// 翻译(弹出打开江湖交易所窗口)
    /// </summary>
    public void OnClickTranslate()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        UserEquipment userEquip = this.m_demand.DemandGoods.Equip;
        // Looks up trade data for the demanded equipment and opens the trade buy window over this
        // one. A successful buy raises TradeBuySuccessEvent, which redraws this window; failures
        // are only logged.
        TCoreSystem<TradeSys>.Instance.RequestTradeInfoForEquip(userEquip, delegate (bool succ, string errmsg, TradeInfo tradeInfo)
        {
            if (!succ)
            {
                Debug.LogError(errmsg);
                return;
            }
            TCoreSystem<UISys>.Instance.OpenWindow("trade/trade_buy_window", true, UILayer.Dynamic, tradeInfo);
        });
    }

    /// <summary>
    /// 窗口打开时需要做操作
    /// </summary>
    public void WindowOpenFunc()
    {
        // Both IExecuteLastWindowFunc hooks only publish an event taken from GameEvents.Get.
        LastWindowOpenEvent evtRef = GameEvents.Get<LastWindowOpenEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evtRef);
    }

    /// <summary>
    /// 窗口关闭时需要做操作
    /// </summary>
    public void WindowCloseFunc()
    {
        LastWindowCloseEvent evtRef = GameEvents.Get<LastWindowCloseEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evtRef);
    }
}
