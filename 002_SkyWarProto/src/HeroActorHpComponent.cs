/*
 * Shows the hero's hp bar in a HUD item bound to the actor's HpPoint child. The anchor is found on
 * instantiate, and the hero_hp prefab is created lazily on the first RefreshHp. Values come from
 * the owner's FightHeroData, so RefreshHp needs a HeroActor owner whose m_fight_data is set.
 */
using UnityEngine;

public class HeroActorHpComponent : ActorComponent
{
    private HeroHpView m_hp_view;
    private Transform m_hp_root;

    public override void OnActorInst(SceneActor actor)
    {
        base.OnActorInst(actor);
        InitHpComponent();
    }

    public override void OnActorUnInst(SceneActor actor)
    {
        base.OnActorUnInst(actor);
        // Like the buff component this unbinds its view, but m_hp_view keeps its reference.
        TCoreSystem<HudDisplaySys>.Instance.UnBind(m_hp_root, true);
    }

    private void InitHpComponent()
    {
        m_hp_root = GetOwner().gameObject.transform.Find("HpPoint");
    }

    private void UnInitHpComponent()
    {
        TCoreSystem<HudDisplaySys>.Instance.UnBind(m_hp_root, true);
        m_hp_root = null;
    }

    private void AddGameobject()
    {
        GameObject item = GameUtils.InstantiateGameObject("UI/Item/hero/battle/hero_hp.prefab", null);
        m_hp_view = item.GetComponent<HeroHpView>();
        TCoreSystem<HudDisplaySys>.Instance.Bind(m_hp_root, item, HudLayerItem.noItem, null);
    }

    public void RefreshHp(int cur_hp)
    {
        // Creates and binds the view on the first refresh; later refreshes reuse it.
        if(m_hp_view == null)
        {
            AddGameobject();
        }

        if(m_hp_view == null)
        {
            Debug.LogError("hero_hp.prefab doesn't have HeroHpView component!!!");
            return;
        }
        HeroActor hero_actor = m_OwnerActor as HeroActor;
        // cur_hp comes from the caller, while both maxima are read from fight data on each call.
        m_hp_view.SetHp(cur_hp, hero_actor.m_fight_data.GetMaxHp(), hero_actor.m_fight_data.GetMaxRecovHp());
    }

    public void RefreshHp()
    {
        HeroActor hero_actor = m_OwnerActor as HeroActor;
        // Reads current hp from fight data; InitWithData calls this overload after positioning the
        // hero.
        RefreshHp(hero_actor.m_fight_data.GetCurHp());
    }
}
