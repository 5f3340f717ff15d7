/*
 * HeroActor is the hero in the scene. It registers view, hp and buff components, and when
 * instantiated it takes FightHeroData to place the model and draw hp. Gameplay requests such as
 * walk, rush, attack, skill, hit and death become HeroActorFsmEvent objects sent through
 * SendActorComponentEvent, which HeroActorFsmComponent receives. HUD items are anchored on a
 * TalkPoint child through HudDisplaySys: talk bubbles, demand views and a guide effect node placed
 * above that point. The talk point is resolved lazily and resolved again after each uninstantiate.
 */
using System.Linq.Expressions;
using UnityEngine;
using System;
using zenrelin;

public class HeroActor : SceneActor
{
    /// <summary>
    /// Set from the instantiate data in NotifyInst; HeroActorHpComponent reads current and max hp
    /// from it, so it must be set before RefreshHp runs.
    /// </summary>
    public FightHeroData m_fight_data;

    private HeroActorViewComponent m_heroActorViewComp;
    public float WalkSpeed = 1.6f;

    private HeroActorHpComponent m_heroHpComponent;

    private Transform m_talk_guide_effect_node;

    /// <summary>
    /// True until TalkPointerTr resolves the TalkPoint child; NotifyUnInst sets it back, so the
    /// next access looks the point up again and snaps it to the current model.
    /// </summary>
    private bool m_isTalkPointUnInst = true;

    private Transform m_talkPointTr;

    public override ActorType GetSceneActorType()
    {
        return ActorType.Hero;
    }

    public override void RegisterActorComponent()
    {
        // Components added here are fetched lazily by the HeroViewComponent and HeroHpComponent
        // getters; the FSM component is added separately by HeroActorFactory.
        base.RegisterActorComponent();
        AddActorComponent(new HeroActorViewComponent());
        AddActorComponent(new HeroActorHpComponent());
        AddActorComponent(new HeroActorBuffComponent());
    }

    public HeroActorViewComponent HeroViewComponent
    {
        get
        {
            // A null cache triggers another lookup on every access, so the getter keeps trying
            // until the component exists.
            if (m_heroActorViewComp == null)
            {
                m_heroActorViewComp = GetActorComponent<HeroActorViewComponent>();
            }
            return m_heroActorViewComp;
        }
    }

    public HeroActorHpComponent HeroHpComponent
    {
        get
        {
            if (m_heroHpComponent == null)
            {
                m_heroHpComponent = GetActorComponent<HeroActorHpComponent>();
            }
            return m_heroHpComponent;
        }
    }

    public override void NotifyInst(System.Object actor_data)
    {
        base.NotifyInst(actor_data);
        // Null data skips InitWithData and leaves m_fight_data unchanged.
        if (actor_data == null)
            return;
        m_fight_data = actor_data as FightHeroData;
        InitWithData();
    }

    //UnInstantiate
    public override void NotifyUnInst()
    {
        base.NotifyUnInst();

        m_isTalkPointUnInst = true;
    }

    public override SceneActorPrefabInfo GetSceneActorPrefabInfo(int id)
    {
        SceneActorPrefabInfo obj = new SceneActorPrefabInfo();
        // The id argument is not used, so every hero loads this same prefab.
        obj.m_ResourcePath = "Assets/XGame/Resources/Prefab/Player/HeroActor.prefab";

        return obj;
    }

    private void InitWithData()
    {
        // Places the actor at the fight data's isometric position, then draws its hp bar from the
        // data's current hp.
        if (HeroViewComponent != null)
        {
            HeroViewComponent.SetIsoPos(m_fight_data.m_self_pos);
        }

        if (HeroHpComponent != null)
        {
            HeroHpComponent.RefreshHp();
        }
    }

    private Transform TalkGuideEffectNode
    {
        get
        {
            // Created once on first use as a child of the actor: it copies TalkPoint's local
            // rotation and scale and sits 0.6 units above it on local y.
            if (m_talk_guide_effect_node == null)
            {
                GameObject node = new GameObject("guide_effect");
                node.transform.SetParent(gameObject.transform, false);
                node.transform.localPosition = TalkPointerTr.localPosition + new Vector3(0, 0.6f, 0);
                node.transform.localEulerAngles = TalkPointerTr.localEulerAngles;
                node.transform.localScale = TalkPointerTr.localScale;
                m_talk_guide_effect_node = node.transform;
            }
            return m_talk_guide_effect_node;
        }
    }

    private Transform TalkPointerTr
    {
        get
        {
            // Finds the actor's TalkPoint child and moves it to the world position of the
            // TalkPoint inside the current model, so HUD items bound to it follow the model's own
            // point.
            if (m_isTalkPointUnInst)
            {
                m_talkPointTr = gameObject.transform.FindChild("TalkPoint");
                if (m_talkPointTr == null)
                {
                    Debug.LogError("no TalkPoint");
                }
                Transform modelTalkTr = HeroViewComponent.GetTalkPointWorldTr();
                if (modelTalkTr != null)
                {
                    m_talkPointTr.position = modelTalkTr.position;
                }
                else
                {
                    Debug.LogWarning("no talk point found in Model");
                }

                // Cleared even when a lookup failed, so no new lookup happens until the next
                // uninstantiate.
                m_isTalkPointUnInst = false;
            }

            return m_talkPointTr;
        }
    }

    public void Talk(string msg)
    {
        // Each call instantiates a new bubble and binds it with HudLayerItem.noItem; ShowDemand
        // binds under heroDemand instead.
        GameObject item = GameUtils.InstantiateGameObject("UI/Item/Demand/text_talk_view.prefab", null);
        HeroTextTalkView view = item.GetComponent<HeroTextTalkView>();
        view.Show(msg);
        TCoreSystem<HudDisplaySys>.Instance.Bind(TalkPointerTr, item, HudLayerItem.noItem, null);
    }

    public void WalkToDemandPosition(Action callbackWhenArrive)
    {
        // The FSM component copies Path and the callback into the blackboard before firing WalkTo,
        // which moves Idle to Walking; Walking returns to Idle on Arrived.
        HeroActorFsmEvent evt = HeroActorFsmEvent.Create;
        evt.Event = HeroActorEvent.WalkTo;
        // The path comes from RoadSys.GetAppearPathAndFlag; WalkToExitPosition and
        // WalkToEntryPosition call UnFlagObject before asking for their own paths.
        var path = TCoreSystem<RoadSys>.Instance.GetAppearPathAndFlag(this);
        evt.Path = path;
        evt.CallbackWhenAnimOver = callbackWhenArrive;
        this.SendActorComponentEvent(evt);
    }

    public void WalkToExitPosition(Action cbWhenArrive)
    {
        TCoreSystem<RoadSys>.Instance.UnFlagObject(this);
        HeroActorFsmEvent evt = HeroActorFsmEvent.Create;
        evt.Event = HeroActorEvent.WalkTo;
        // The false argument to GetDisAppearPath is the only difference from WalkToEntryPosition,
        // which passes true.
        var path = TCoreSystem<RoadSys>.Instance.GetDisAppearPath(false);
        evt.Path = path;
        evt.CallbackWhenAnimOver = cbWhenArrive;
        this.SendActorComponentEvent(evt);
    }


    public void WalkToEntryPosition(Action cbWhenArrive)
    {
        TCoreSystem<RoadSys>.Instance.UnFlagObject(this);
        HeroActorFsmEvent evt = HeroActorFsmEvent.Create;
        evt.Event = HeroActorEvent.WalkTo;
        var path = TCoreSystem<RoadSys>.Instance.GetDisAppearPath(true);
        evt.Path = path;
        evt.CallbackWhenAnimOver = cbWhenArrive;
        this.SendActorComponentEvent(evt);
    }

    private bool m_isDemandDisplaying = false;
    public void ShowDemand(Demand demand)
    {
        GameObject item = GameUtils.InstantiateGameObject("UI/Item/Demand/demand_talk_view.prefab", null);
        HeroDemandTalkView view = item.GetComponent<HeroDemandTalkView>();
        view.Show(demand);
        TCoreSystem<HudDisplaySys>.Instance.Bind(TalkPointerTr, item, HudLayerItem.heroDemand, null);
        m_isDemandDisplaying = true;
    }

    public void HideDemand()
    {
        // Uses the same talk point as Talk, so HideDemand and HideTalk both unbind that transform.
        TCoreSystem<HudDisplaySys>.Instance.UnBind(TalkPointerTr, true);
        m_isDemandDisplaying = false;
    }

    public void HideTalk()
    {
        // Skips the unbind while the talk point was never resolved, so calling HideTalk first does
        // not trigger the lookup.
        if (m_talkPointTr != null)
        {
            TCoreSystem<HudDisplaySys>.Instance.UnBind(TalkPointerTr, true);
        }
    }

    public bool IsDemandDisplaying
    {
        get { return m_isDemandDisplaying; }
    }

    void OnClearPreviousTaskGuideEffect(ClearPreviousTaskGuideEffect evt)
    {
        HideGuideEffect();
    }

    public void ShowGuideEffect()
    {
        // The clear event is published before this actor subscribes, so other heroes still
        // listening hide their effect but this one does not clear its new effect. HideGuideEffect
        // removes the listener again.
        ClearPreviousTaskGuideEffect evt = GameEvents.Get<ClearPreviousTaskGuideEffect>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
        TCoreSystem<EventSys>.Instance.AddListener<ClearPreviousTaskGuideEffect>(OnClearPreviousTaskGuideEffect);
        AddGuideEffect(this, TalkGuideEffectNode);
    }

    public void HideGuideEffect()
    {
        TCoreSystem<EventSys>.Instance.RemoveListener<ClearPreviousTaskGuideEffect>(OnClearPreviousTaskGuideEffect);
        RemoveGuideEffect(this, TalkGuideEffectNode);
    }

    public void Dead(Action callback)
    {
        // GetKilled reaches Dead from Idle or Hited, and Dead has no outgoing transitions in the
        // table.
        HeroActorFsmEvent evt = HeroActorFsmEvent.Create;
        evt.Event = HeroActorEvent.GetKilled;
        evt.CallbackWhenAnimOver = callback;
        this.SendActorComponentEvent(evt);
    }

    public void GetKickedAssOff(Action callback = null)
    {
        HeroActorFsmEvent evt = HeroActorFsmEvent.Create;
        // GetHit moves Idle to Hited; from there HitOver returns to Idle, and GetKilled or Rush
        // are also accepted.
        evt.Event = HeroActorEvent.GetHit;
        evt.CallbackWhenAnimOver = callback;
        this.SendActorComponentEvent(evt);
    }

    public void Rush(Vector3 target, Action callback)
    {
        HeroActorFsmEvent evt = HeroActorFsmEvent.Create;
        // target reaches the rush state through the blackboard; Rush is accepted from Idle and
        // Hited.
        evt.Event = HeroActorEvent.Rush; 
        evt.target = target;
        evt.CallbackWhenAnimOver = callback;
        this.SendActorComponentEvent(evt);
    }

    public void Attack(Action callback)
    {
        HeroActorFsmEvent evt = HeroActorFsmEvent.Create;
        evt.Event = HeroActorEvent.BeginAttack;
        evt.CallbackWhenAnimOver = callback;
        this.SendActorComponentEvent(evt);
    }

    public void Skill(Action callback)
    {
        HeroActorFsmEvent evt = HeroActorFsmEvent.Create;
        evt.Event = HeroActorEvent.BeginSkill;
        evt.CallbackWhenAnimOver = callback;
        this.SendActorComponentEvent(evt);
    }

    public void PlayAnim(string anim, Action callback = null, params System.Object[] param)
    {
        // A null or empty name runs the callback at once so waiting callers still continue; names
        // other than walk, attack and skill do nothing and never call it.
        if (anim == null || anim.Length <= 0)
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }

        if(anim == "walk")
        {
            // For walk, param[0] must be a boxed Vector3; the hero rushes straight to it rather
            // than following a path.
            Rush((Vector3)(param[0]), callback);
            return;
        }

        if(anim == "attack")
        {
            Attack(callback);
            return;
        }

        if(anim == "skill")
        {
            Skill(callback);
            return;
        }
    }

    /// <summary>
    /// Does nothing when the actor has no buff component.
    /// </summary>
    public void BuffChange(int buff_id, bool is_add)
    {
        HeroActorBuffComponent buff_comp = GetActorComponent<HeroActorBuffComponent>();
        if (buff_comp != null)
        {
            if (is_add)
            {
                buff_comp.AddBuff(buff_id);
            }
            else
            {
                buff_comp.RemoveBuff(buff_id);
            }
        }
    }

    public Transform GetDamagePopBindPoint()
    {
        // Looks up BuffPoint on every call; HeroActorBuffComponent anchors the buff HUD on the
        // same point.
        return gameObject.transform.Find("BuffPoint");
    }
}
