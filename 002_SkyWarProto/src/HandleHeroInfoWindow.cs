/*
 * A Unity UI window that shows one hero's details: title, HP bar, quality, combat value, eight
 * equipment slots and model on the left, and on the right a panel toggled between star (wake-up)
 * info and attribute info. OnOpenWindow takes the hero from its first parameter, fills every
 * section through InitWindowdetail, then subscribes three event handlers that OnCloseWindow
 * removes again. Clicks are routed by the clicked object's name. The m_show_star_info flag is
 * shared state: it decides which right panel is built and whether equipment changes refresh the
 * attribute labels. Attribute-change events become localized strings that a coroutine pops one at
 * a time.
 */
using zenrelin;
using SkyWarProto;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HandleHeroInfoWindow : BaseWindow
{
    /// <summary>
    /// Cloned once per popup by InstantiateTips; a clone without a GeneralUIAnimator is neither
    /// activated nor labelled.
    /// </summary>
    public GameObject AttrChangeTip;                    // 属性变化提示预制体
    public Transform AttrChangeTipRoot;                 // 属性变化提示提示根节点
    
    /// <summary>
    /// Seconds PopAttrChangeTips waits after each popup before showing the next.
    /// </summary>
    public float TipInterval = 0.2f;                    // 提示显示间隔

    /// <summary>
    /// Set only in InitData from the first open parameter; every Init and Refresh method reads
    /// m_hero.data, so the window expects a PHero there.
    /// </summary>
    private PHero m_hero;								//当前英雄数据
    private Hero m_test;
	/// <summary>
	/// Starts true, so the star panel is shown first; InitData does not reset it, so reopening the
	/// same instance shows whichever tab was last chosen.
	/// </summary>
	private bool m_show_star_info = true;				//star_info或attr_info显示状态

	/// <summary>
	/// InitHP writes to it, so it depends on OnCreateWindow having found the "panel/left/blood"
	/// component.
	/// </summary>
	private ProgressBar m_hpProgressBar;

	#region WINDOW_WORK_FLOW

	protected override void OnAwake()
    {
        base.OnAwake();
    }

	protected override void OnStart()
    {
        base.OnStart();
    }

	public override void OnOpenWindow(params object[] theParams)
    {
		base.OnOpenWindow(theParams);

        // InitData must come first, because every step of InitWindowdetail reads m_hero.
        InitData(theParams);
		InitWindowdetail();

		// Each listener added here is removed in OnCloseWindow with the same method group, so
		// these handlers stop when the window closes.
		TCoreSystem<EventSys>.Instance.AddListener<HeroHpRefreshEvt>(RefreshHp);
		TCoreSystem<EventSys>.Instance.AddListener<HeroEquipChangEvt>(RefreshAttr);
		TCoreSystem<EventSys>.Instance.AddListener<HeroAttrChangeEvt>(OnAttrChange);
    }

	public override void OnCloseWindow()
    {
        base.OnCloseWindow();

		TCoreSystem<EventSys>.Instance.RemoveListener<HeroHpRefreshEvt>(RefreshHp);
		TCoreSystem<EventSys>.Instance.RemoveListener<HeroEquipChangEvt>(RefreshAttr);
		TCoreSystem<EventSys>.Instance.RemoveListener<HeroAttrChangeEvt>(OnAttrChange);
    }
    
    public override void RefreshWindow(params object[] theParams)
    {
        base.RefreshWindow(theParams);
    }

	public override void OnCreateWindow()
    {
        base.OnCreateWindow();

		TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator( Find("panel"), UIAniType.Common );

		m_hpProgressBar = Find("panel/left/blood").GetComponent<ProgressBar>();
    }
    
    public override void OnDestroyWindow()
    {
        base.OnDestroyWindow();
    }
    #endregion

	private void InitWindowdetail()
	{
		InitTitle();
		InitHP();
		InitQuality();
		InitCombat();
		InitEquipments();
		InitHeroModel();

		// Rebuilds only the right panel that the flag selects; the other panel's Init method sets
		// the flag when its tab is clicked.
		if(m_show_star_info)
		{
			InitStarInfo();
		}
		else
		{
			InitAttrinfo();
		}

		// Plays the hero's voice line, looked up by the configured name, every time the window
		// opens.
		TCoreSystem<AudioSystem>.Instance.PlayHeroTalkSound( m_hero.data.m_id_cfg.Name );
	}

	private void InitData(params object[] theParams)
	{
		// With no parameters m_hero keeps its previous value.
		if (theParams.Length > 0)
		{
            m_hero = (PHero)theParams[0];
            m_test = m_hero.data;
		}
	}

	#region EVENT_BUTTON

	public override void OnPointerClick(PointerEventData eventData, GameObject sender, System.Object data)
	{
		base.OnPointerClick(eventData, sender, data);

		// Dispatch is by GameObject name, so renaming a node in the prefab hierarchy silently
		// disconnects its handler.
		switch( sender.name )
		{
		case "close_btn":
			TCoreSystem<UISys>.Instance.CloseWindow(this);
			break;

		case "attr_info":
			InitAttrinfo();
			break;

		case "star_info":
			InitStarInfo();
			break;

		case "star_up_btn":
            OnClickStarUpBtn();
			break;

		case "suit_0":
			OnClickSwitchEquip( 0 );
			break;

		case "suit_1":
			OnClickSwitchEquip( 1 );
			break;

		case "suit_ico":
            // Passes the hero's minimum equipment quality to the suit window.
            TCoreSystem<UISys>.Instance.OpenWindow("hero/hero_suit_window", true, UILayer.Dynamic, m_hero.data.m_min_equip_quality);
            break;

		case "suit_tips_cover":
            TCoreSystem<UISys>.Instance.CloseWindow("hero/hero_suit_window", true);
            break;

		case "increase":
			ShowDrugTips( true );
			break;

		case "drug_tips_cover":
			ShowDrugTips( false );
			break;

		case "hero_btn":
            
			TCoreSystem<AudioSystem>.Instance.PlayHeroTalkSound( m_hero.data.m_id_cfg.Name );
			break;
		}

        // The click sound plays after the action, with a separate sound for the close button.
        if (sender.name == "close_btn")
        {
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        }
        else
        {
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        }
	}

    private void OnClickStarUpBtn()
    {
        // Below the unlock level, a tip that includes the required level is shown and no
        // confirmation appears.
        if (m_hero.data.m_level < m_hero.data.m_star_cfg.UnlockLevel)
        {
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202824, m_hero.data.m_star_cfg.UnlockLevel.ToString()));
            return;
        }

        //弹出确认窗口
        HandleConfirmWindow.m_confirm_callback = delegate()
        {
            m_hero.data.StarLvUp(gameObject, delegate()
            {
                TCoreSystem<UISys>.Instance.OpenWindow("hero/hero_wake_up_window", UILayer.Dynamic, m_hero.data.m_uid);
                InitCombat();
                InitStarInfo();
            });
        };
        // The confirmation callback is stored in a static field just before opening the confirm
        // window; on confirm, StarLvUp runs, and its callback opens the wake-up window for this
        // hero's uid and refreshes combat and star info.
        TCoreSystem<UISys>.Instance.OpenWindow("Common/confirm_ui_window", true, UILayer.Forground, TextData.GetText(202801));
    }

	private void ShowDrugTips( bool show_flag = true )
	{
		Transform rpTrans = Find( "panel/left/drug_tips" );
		// With show_flag false the panel is only hidden and its cells are left as they are.
		SetActive( rpTrans, show_flag );

		if( show_flag == false )
		{
			return;
		}

		int i = 0;
		// The four cells drug0 to drug3 get consecutive item config ids, so drug0 gets 10030 and
		// drug3 gets 10033.
		int item_cfg_id = 10030;
		
		while( i < 4 )
		{
			rpTrans.Find( "drug" + i.ToString() ).GetComponent<PotionCell>().SetData( m_hero.data.m_uid, item_cfg_id );
			
			i++;
			item_cfg_id++;
		}
	}

	private void OnClickSwitchEquip( int sel_container_id )
	{
		// If the suit cannot change, nothing happens and no refresh runs.
		if( m_hero.data.CheckSuitCanChange( sel_container_id ) == false )
		{
			return;
		}

		// After the switch completes, the suit highlight, the slots and the attribute labels are
		// redrawn.
		m_hero.data.SwitchEquipAll( gameObject, sel_container_id, delegate() {
			InitEquipSuit();
			InitEquipments();
			RefreshAttrInfo();
		});
	}
	#endregion	// EVENT_BUTTON
	#region	INIT_WINDOW

	private void InitTitle()
	{
		Transform ctpInfoTrans = Find( "panel/title" );

		// Home and race configs come from the hero's id config and supply the two title icons.
		zenrelin.ResHeroHome rpHomeCfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroHomeList>(m_hero.data.m_id_cfg.Home) as ResHeroHome;
		zenrelin.ResHeroRace rpRaceCfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroRaceList>(m_hero.data.m_id_cfg.Race) as ResHeroRace;
		SetLabel( ctpInfoTrans.Find( "bg/name" ), UIUtility.AddQualityColor( m_hero.data.m_id_cfg.Name, HeroQuality.GetQualityAdv( m_hero.data.m_id_cfg.QualityID )));
		SetLabel( ctpInfoTrans.Find( "bg/LV" ), UIUtility.AddQualityColor( "Lv." + m_hero.data.m_level, HeroQuality.GetQualityAdv( m_hero.data.m_id_cfg.QualityID )));
		// Shows current over maximum, as in "12/30" for vitality and experience.
		SetLabel( ctpInfoTrans.Find( "vit/Text" ), "" + m_hero.data.VIT + "/" + m_hero.data.m_vit_max);
		SetLabel( ctpInfoTrans.Find( "exp/Text" ), "" + m_hero.data.m_exp + "/" + m_hero.data.Max_Exp);
		LoadIcon( ctpInfoTrans.Find( "home_icon" ), "Hero/HomeBGIcons/", rpHomeCfg.Icon );
		LoadIcon( ctpInfoTrans.Find( "race_icon" ), "Hero/RaceIcons/", rpRaceCfg.Icon );
	}

	private void InitHeroModel()
	{
        Transform rpRoot = Find("panel/left/model_root");

        SetHeroModelIcon( rpRoot, m_hero.data.m_id_cfg.Model );
	}

	private void InitEquipments()
	{
        Transform rpRoot = Find("panel/left/equipment");

		InitEquipSuit();

		// Eight slot nodes, equipment0 to equipment7, each index cast to ENUMSLOT; a slot whose
		// component cannot be found or created is skipped.
		for( int i = 0; i < 8; i++ )
		{
			EquipSlotComponent rpSlot = GetEquipSlot( rpRoot.Find("equipment" + i) );
			if( rpSlot != null )
			{
				rpSlot.SetEquip( m_hero, (SkyWarProto.ENUMSLOT)i );
			}
		}
	}

	private EquipSlotComponent GetEquipSlot( Transform parent )
	{
		// The slot prefab is created only when missing, then looked up again by name, which works
		// because InstantiateEquipSlot renames it "equip_slot".
		Transform rpInfoTrans = parent.Find("equip_slot");
		if( rpInfoTrans == null )
		{
			InstantiateEquipSlot( parent );

			rpInfoTrans = parent.Find("equip_slot");
			if( rpInfoTrans == null )
			{
				Debug.LogError( "where the fuck is <equip_slot.prefab>" );
				return null;
			}

			return rpInfoTrans.GetOrAddComponent<EquipSlotComponent>();
		}

		return rpInfoTrans.GetOrAddComponent<EquipSlotComponent>();
	}

	private void InstantiateEquipSlot( Transform parent )
	{
		GameObject rpSlot = TCoreSystem<ResourceManager>.Instance.GetInstantiate( "Assets/XGame/Resources/UI/Item/hero/equip_slot.prefab", typeof( GameObject) ) as GameObject;
		if( rpSlot != null )
		{
			rpSlot.transform.SetParent( parent );
			// Resetting the local transform places the slot at the parent's origin with no
			// rotation or scaling from the parent change.
			rpSlot.transform.localPosition = Vector3.zero;
			rpSlot.transform.localEulerAngles = Vector3.zero;
			rpSlot.transform.localScale = Vector3.one;
			
			// The rename lets GetEquipSlot find the instance by name whatever name it was created
			// with.
			rpSlot.name = "equip_slot";
		}
	}

	private void InitStarInfo()
	{
		m_show_star_info = true;
		
		// Tab highlights are swapped so only the active tab shows its select marker.
		SetActive( Find( "panel/right/menu/star_info/select" ), true );
		SetActive( Find( "panel/right/menu/attr_info/select" ), false );

		RefreshStarInfo();
	}

	private void InitAttrinfo()
	{
		m_show_star_info = false;
		
		SetActive( Find( "panel/right/menu/star_info/select" ), false );
		SetActive( Find( "panel/right/menu/attr_info/select" ), true );

		// The attribute view shows the scroll view and hides the star panel; RefreshStarInfo does
		// the reverse.
		Transform rpRoot = Find( "panel/right/scroll_view" );
		SetActive( rpRoot, true );
		rpRoot = rpRoot.Find( "view_port/Content/detail_info" );

		SetActive( Find( "panel/right/star_info" ), false );

		LoadIcon( rpRoot.Find( "property/Health" ), "Hero/AttrIcons/", "Health" );
		LoadIcon( rpRoot.Find( "property/Attack" ), "Hero/AttrIcons/", "Attack" );
		LoadIcon( rpRoot.Find( "property/SkillAttack" ), "Hero/AttrIcons/", "SkillAttack" );
		LoadIcon( rpRoot.Find( "property/PhysicsDefense" ), "Hero/AttrIcons/", "PhysicsDefense" );
		LoadIcon( rpRoot.Find( "property/SkillDefense" ), "Hero/AttrIcons/", "SkillDefense" );
		LoadIcon( rpRoot.Find( "property/Critical" ), "Hero/AttrIcons/", "Critical" );
		LoadIcon( rpRoot.Find( "property/Dodge" ), "Hero/AttrIcons/", "Dodge" );
		LoadIcon( rpRoot.Find( "property/Speed" ), "Hero/AttrIcons/", "Speed" );
		// The node is lower-case "load" while the icon name is "Load".
		LoadIcon( rpRoot.Find( "property/load" ), "Hero/AttrIcons/", "Load" );

		RefreshAttrInfo();
		InitInformation();
		InitCombination();
	}

	private void RefreshStarInfo()
	{
		Transform rpPanelTrans = Find("panel/right/star_info");
		SetActive( rpPanelTrans, true );
		SetActive( Find("panel/right/scroll_view"), false );


		// Uses the first cost entry and the second skill entry (index 1) of the current star
		// config.
		ResItem rpStarItem = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(m_hero.data.m_star_cfg.Cost[0].id) as ResItem;
		ResBuff rpStarLvBuff = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuffList>(m_hero.data.m_star_cfg.Skill[1].id) as ResBuff;

		SetLabel( rpPanelTrans.Find("skill/name"), m_hero.data.m_star_cfg.Skill[1].name );
		LoadIcon( rpPanelTrans.Find("skill/ico"), "Hero/HeroSkill/", rpStarLvBuff.skill_icon );
		SetStar( rpPanelTrans.Find("star_lv"), m_hero.data.m_star_level );
		SetLabel( rpPanelTrans.Find("skill_info"), AssembleStarInfo() );

		// The button is enabled when the bag holds enough items; the red point also needs the
		// unlock level. With 5 of 5 items at level 20 and unlock level 30, the button is enabled
		// but there is no red point.
		if( TCoreSystem<BagSys>.Instance.GetItemNumByID( rpStarItem.ID ) >= m_hero.data.m_star_cfg.Cost[0].num )
		{
			SetBtnState( rpPanelTrans.Find("star_up_btn"), true );
            rpPanelTrans.Find("star_up_btn/Text").GetComponent<Text>().text ="Upgrade";

            if (m_hero.data.m_level >= m_hero.data.m_star_cfg.UnlockLevel)
            {
                SetActive( rpPanelTrans.Find("redpoint"), true);
            }else {
                SetActive( rpPanelTrans.Find("redpoint"), false);
            }

		}
		else
		{
			SetBtnState( rpPanelTrans.Find("star_up_btn"), false );
            rpPanelTrans.Find("star_up_btn/Text").GetComponent<Text>().text = TextData.GetText(100095, "Upgrade");
            SetActive( rpPanelTrans.Find("redpoint"), false);
		}

		// The next star config is looked up by ID + 1; if there is none, the hero is at max star,
		// and this block hides the cost, the button and the red point whatever was set above.
		ResHeroWakeUp rpCfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroWakeUpList>(m_hero.data.m_star_cfg.ID + 1) as ResHeroWakeUp;
		if( rpCfg == null )
		{
			SetActive( rpPanelTrans.Find("level_maxed"), true );
			SetActive( rpPanelTrans.Find("hunshi"), false );
			SetActive( rpPanelTrans.Find("star_up_btn"), false );
			SetActive( rpPanelTrans.Find("redpoint"), false );
		}
		else
		{
			SetActive( rpPanelTrans.Find("level_maxed"), false );
			SetActive( rpPanelTrans.Find("hunshi"), true );
			SetActive( rpPanelTrans.Find("star_up_btn"), true );

			LoadIcon( rpPanelTrans.Find("hunshi/ico/Image"), "ResourceItem/", rpStarItem.icon );
			SetLabel( rpPanelTrans.Find("hunshi/label"), TCoreSystem<BagSys>.Instance.GetItemNumByID( rpStarItem.ID ) + "/" + m_hero.data.m_star_cfg.Cost[0].num );
			// The fill is held over needed, for example 3 / 10 = 0.3; the value is not clamped, so
			// holding more than needed gives over 1.
			SetFilled( rpPanelTrans.Find("hunshi/progress"), (float)TCoreSystem<BagSys>.Instance.GetItemNumByID( rpStarItem.ID ) / (float)m_hero.data.m_star_cfg.Cost[0].num );
		}
	}

	private void RefreshAttrInfo()
	{
        Transform rpRoot = Find("panel/right/scroll_view");
        rpRoot = rpRoot.Find( "view_port/Content/detail_info" );
		// Labels show total attribute values, while load comes from GetLoads(false).
		SetLabel( rpRoot.Find( "property/Health/Text" ), TextData.GetText( 100070, m_hero.data.m_hero_attr.m_total_value.Health.ToString() ));
		SetLabel( rpRoot.Find( "property/Attack/Text" ), TextData.GetText( 100071, m_hero.data.m_hero_attr.m_total_value.Attack.ToString() ));
		SetLabel( rpRoot.Find( "property/SkillAttack/Text" ), TextData.GetText( 100072, m_hero.data.m_hero_attr.m_total_value.SkillAttack.ToString() ));
		SetLabel( rpRoot.Find( "property/PhysicsDefense/Text" ), TextData.GetText( 100073, m_hero.data.m_hero_attr.m_total_value.PhysicsDefense.ToString() ));
		SetLabel( rpRoot.Find( "property/SkillDefense/Text" ), TextData.GetText( 100074, m_hero.data.m_hero_attr.m_total_value.SkillDefense.ToString() ));
		SetLabel( rpRoot.Find( "property/Critical/Text" ), TextData.GetText( 100075, m_hero.data.m_hero_attr.m_total_value.Critical.ToString() ));
		SetLabel( rpRoot.Find( "property/Dodge/Text" ), TextData.GetText( 100076, m_hero.data.m_hero_attr.m_total_value.Dodge.ToString() ));
		SetLabel( rpRoot.Find( "property/Speed/Text" ), TextData.GetText( 100077, m_hero.data.m_hero_attr.m_total_value.Speed.ToString() ));
		SetLabel( rpRoot.Find( "property/load/Text" ), TextData.GetText( 100078, m_hero.data.GetLoads( false ).ToString() ));
	}

	private void InitInformation()
	{	
		Transform rpInformationPanel = Find("panel/right/scroll_view/view_port/Content/detail_info/message");
		zenrelin.ResHeroHome rpHomeCfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroHomeList>(m_hero.data.m_id_cfg.Home) as ResHeroHome;

		LoadIcon( rpInformationPanel.Find("hometown/shili"), "Hero/HomeIcons/", rpHomeCfg.Icon );
		SetLabel( rpInformationPanel.Find("hometown/Text"), rpHomeCfg.Name );
	}

	private void InitCombination()
	{
		StringBuilder sb = new StringBuilder();
		Transform rpInformationPanel = Find("panel/right/scroll_view/view_port/Content/detail_info/message");

		// The text is a header line, then each combination string, then a blank line, then the
		// history; with no combinations only the history is shown.
		if(m_hero.data.m_id_cfg.Combination.Count > 0)
		{
			sb.Append( TextData.GetText( 202810 ) );
			sb.Append( "\n" );

			for(int i = 0; i < m_hero.data.m_id_cfg.Combination.Count; i++)
			{
				sb.Append( GetCombinationStr( m_hero.data.m_id_cfg.Combination[i] ));
			}

			sb.Append( "\n\n" );
		}

		sb.Append( m_hero.data.m_id_cfg.History );

		SetLabel( rpInformationPanel.Find("content"), sb.ToString() );
	}

	private string GetCombinationStr( int comb_id )
	{
		// Produces "Describe(NameA,NameB)"; a hero id with no config leaves an empty name between
		// commas, and an unknown combination id yields an empty string.
		string comb_str = string.Empty;
		ResHeroCombine rpCfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroCombineList>( comb_id ) as ResHeroCombine;
		if( rpCfg == null )
		{
			return string.Empty;
		}

		comb_str += rpCfg.Describe + "(";

		ResHero rpHeroCfg;
		for( int i = 0; i < rpCfg.Parameter.Count; i++ )
		{
			rpHeroCfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroList>( rpCfg.Parameter[i]) as ResHero;
			if( rpHeroCfg != null )
			{
				comb_str += rpHeroCfg.Name;
			}
			if( i != rpCfg.Parameter.Count - 1 )
			{
				comb_str += ",";
			}
		}

		comb_str += ")";
		return comb_str;
	}

	private void InitEquipSuit()
	{
		// Highlights suit 0 or 1; any other m_suit value highlights neither.
		SetActive( Find("panel/left/suit_ico/suit_0/select"), m_hero.data.m_suit == 0 );
		SetActive( Find("panel/left/suit_ico/suit_1/select"), m_hero.data.m_suit == 1 );
	}

	private void InitQuality()
	{
		LoadIcon( Find("panel/title/quality"), "Hero/HeroQuality/", "quality_" + HeroQuality.GetQualityAdv( m_hero.data.m_id_cfg.QualityID ));
	}

	private void InitHP()
	{
		// The bar is clamped to 0..1 but the percent label is not, and the int cast truncates: HP
		// 150 of 100 gives a full bar and "150%", and HP 2 of 3 gives "66%".
		m_hpProgressBar.Value = Mathf.Clamp01( (float)m_hero.data.HP / (float)m_hero.data.m_hero_attr.m_total_value.Health);
		SetLabel(Find("panel/left/blood/label_hpnumber"), EZFunTools.LinkStr((int)((float)m_hero.data.HP/(float)m_hero.data.m_hero_attr.m_total_value.Health*100f),"%"));
	}

    private void InitCombat() {
        // Sets the combat value as plain text; RefreshCombat animates the change instead.
        SetLabel( Find("panel/left/bg/Text"), m_hero.data.GetCE().ToString() );
    }

    private void RefreshCombat()
	{
		// While the number animates, the up or down arrow shows the direction, and both are hidden
		// when it finishes; without the component nothing is updated.
		NumberChangeEffect num = Find("panel/left/bg/Text").GetComponent<NumberChangeEffect>();
		if( num != null )
		{
			num.OnIncrease = delegate() {
				SetActive( Find("panel/left/jiantou/up"), true );
				SetActive( Find("panel/left/jiantou/down"), false );
			};
			num.OnDecrease = delegate() {
				SetActive( Find("panel/left/jiantou/up"), false );
				SetActive( Find("panel/left/jiantou/down"), true );
			};
			num.OnPlayOver = delegate() {
				SetActive( Find("panel/left/jiantou/up"), false );
				SetActive( Find("panel/left/jiantou/down"), false );
			};

			num.EnableEffect( m_hero.data.GetCE() );
		}
	}

	#endregion	// INIT_WINDOW

	private string AssembleStarInfo()
	{
		StringBuilder sb = new StringBuilder();

		// Text is the buff description, then, if a next wake-up entry exists at HeroWakeUpID + 1,
		// a header and that entry's second-skill description.
		ResBuff rpStarLvBuff = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuffList>(m_hero.data.m_star_cfg.Skill[1].id) as ResBuff;
		ResHeroWakeUp rpNextStarInfo = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroWakeUpList>(m_hero.data.HeroWakeUpID + 1) as ResHeroWakeUp;

		if( rpStarLvBuff != null )
		{
			//所有等级都显示的描述
			sb.Append(rpStarLvBuff.describe);
			sb.Append("\n\n");
		}
		if( m_hero.data.m_star_cfg != null && m_hero.data.m_star_cfg.Skill[1].desc != null && m_hero.data.m_star_cfg.Skill[1].desc.Length > 0 )
		{
			//该等级自身的描述
		}

		if( rpNextStarInfo != null )
		{
            sb.Append(TextData.GetText(202812));
            sb.Append("\n");
			sb.Append( rpNextStarInfo.Skill[1].desc );
			sb.Append("\n");
		}

		return sb.ToString();
	}
	#region DATA_CALLBACK

	private void RefreshHp( HeroHpRefreshEvt evt )
	{
		// Events for other heroes are ignored.
		if( evt.hero_uid != m_hero.data.m_uid )
		{
			return;
		}

		InitHP();
	}

	private void RefreshAttr( HeroEquipChangEvt evt )
	{
		if( evt.hero_uid != m_hero.data.m_uid )
		{
			return;
		}

		InitHP();
		RefreshCombat();

		// Attribute labels refresh only when the attribute tab is showing; the star panel is not
		// rebuilt here.
		if( m_show_star_info == false )
		{
			RefreshAttrInfo();
		}
	}

	private void OnAttrChange( HeroAttrChangeEvt evt )
	{
		// Unlike the other two handlers this one has no uid check; tips start only if at least one
		// attribute changed.
		List<string> attr_pop_strs = GetAttrChangeStrs( evt );
		if( attr_pop_strs.Count > 0 )
		{
			StartCoroutine( PopAttrChangeTips( attr_pop_strs ) );
		}
	}

	/// <summary>
	/// One popup per string, with a TipInterval wait after each: three strings at 0.2 s appear at
	/// 0, 0.2 and 0.4 s.
	/// </summary>
	private IEnumerator PopAttrChangeTips( List<string> pop_strs )
	{
		int i = 0;
		while( i < pop_strs.Count )
		{
			InstantiateTips( pop_strs[i] );
			yield return new WaitForSeconds( TipInterval );

			i++;
		}
	}

	private void InstantiateTips( string str )
	{
		// The tip is cloned under AttrChangeTipRoot and is activated, labelled and played only if
		// it carries a GeneralUIAnimator.
		GameObject rpTip = GameUtils.InstantiateGameObject( AttrChangeTip, AttrChangeTipRoot );
		if( rpTip != null )
		{
			GeneralUIAnimator cmpAni = rpTip.GetComponent<GeneralUIAnimator>();
			if( cmpAni != null )
			{
				SetActive( rpTip.transform, true );
				SetLabel( rpTip.transform, str );
				cmpAni.Play();
			}
		}
	}

	private List<string> GetAttrChangeStrs( HeroAttrChangeEvt evt )
	{
		List<string> str_s = new List<string>();
		// One builder is shared; BuildAttrPopStr clears it each time, so each string must be taken
		// with ToString before the next call.
		StringBuilder sb = new StringBuilder();

		if( evt.attr.Health != 0 )
		{
			BuildAttrPopStr( sb, 100060, evt.attr.Health );
			str_s.Add( sb.ToString() );
		}
		if( evt.attr.Attack != 0 )
		{
			BuildAttrPopStr( sb, 100061, evt.attr.Attack );
			str_s.Add( sb.ToString() );
		}
		if( evt.attr.SkillAttack != 0 )
		{
			BuildAttrPopStr( sb, 100062, evt.attr.SkillAttack );
			str_s.Add( sb.ToString() );
		}
		if( evt.attr.PhysicsDefense != 0 )
		{
			BuildAttrPopStr( sb, 100063, evt.attr.PhysicsDefense );
			str_s.Add( sb.ToString() );
		}
		
		if( evt.attr.SkillDefense != 0 )
		{
			BuildAttrPopStr( sb, 100064, evt.attr.SkillDefense );
			str_s.Add( sb.ToString() );
		}
		if( evt.attr.Critical != 0 )
		{
			BuildAttrPopStr( sb, 100065, evt.attr.Critical );
			str_s.Add( sb.ToString() );
		}
		if( evt.attr.Dodge != 0 )
		{
			BuildAttrPopStr( sb, 100066, evt.attr.Dodge );
			str_s.Add( sb.ToString() );
		}
		if( evt.attr.Speed != 0 )
		{
			BuildAttrPopStr( sb, 100067, evt.attr.Speed );
			str_s.Add( sb.ToString() );
		}
		if( evt.attr.Load != 0 )
		{
			// Load is scaled by a configured constant and 0.001, then rounded; if that constant
			// were 500, a diff of 2000 would give 2000 * 500 * 0.001 = 1000.
			BuildAttrPopStr( sb, 100068, Mathf.RoundToInt( evt.attr.Load * ConstantData.GetValue(11514) * 0.001f ) );
			str_s.Add( sb.ToString() );
		}

		return str_s;
	}

	private void BuildAttrPopStr( StringBuilder sb, int attr_name, int diff )
	{
		sb.Clear();
		// Zero or negative diffs use one pair of text ids and positive diffs the other; the format
		// "+#;-#;0" turns 5 into "+5", -3 into "-3" and 0 into "0".
		sb.Append( TextData.GetText( diff <= 0 ? 100093 : 100094, TextData.GetText( attr_name ) ));
		sb.Append( TextData.GetText( diff <= 0 ? 100091 : 100092, diff.ToString("+#;-#;0") ));
	}
	#endregion
}
