/*
 * Shows the hero's buffs in a HUD item bound to the actor's BuffPoint child. The anchor is found
 * on instantiate, and the hero_buff prefab is created lazily on the first AddBuff or RemoveBuff.
 * On uninstantiate both are unbound and forgotten, so the next instantiate starts from nothing.
 */
using UnityEngine;

public class HeroActorBuffComponent : ActorComponent
{
    private HeroBuffView m_buff_view;
    private Transform m_buff_root;

    public override void OnActorInst(SceneActor actor)
    {
        base.OnActorInst(actor);
        InitBuffComponent();
    }

    /// <summary>
    /// Like the hp component, the buff view is unbound here.
    /// </summary>
    public override void OnActorUnInst(SceneActor actor)
    {
        UnInitBuffComponent();
        base.OnActorUnInst(actor);
    }

    private void InitBuffComponent()
    {
        m_buff_root = GetOwner().gameObject.transform.Find("BuffPoint");
    }

    private void UnInitBuffComponent()
    {
        TCoreSystem<HudDisplaySys>.Instance.UnBind(m_buff_root, true);
        m_buff_root = null;
        // Clearing the view makes the next AddBuff or RemoveBuff instantiate and bind a fresh HUD
        // item.
        m_buff_view = null;
    }

    private void AddGameobject()
    {
        GameObject item = GameUtils.InstantiateGameObject("UI/Item/hero/battle/hero_buff.prefab", null);
        m_buff_view = item.GetComponent<HeroBuffView>();
        TCoreSystem<HudDisplaySys>.Instance.Bind(m_buff_root, item, HudLayerItem.noItem, null);
    }

    public void AddBuff(int buff_id)
    {
        // Creates the view on demand; if the prefab has no HeroBuffView, the error is logged and
        // this buff change is dropped.
        if(m_buff_view == null)
        {
            AddGameobject();
        }

        if(m_buff_view == null)
        {
            Debug.LogError("hero_buff.prefab doesn't have HeroBuffView component!!!");
            return;
        }

        m_buff_view.AddBuff(buff_id);
    }

    public void RemoveBuff(int buff_id)
    {
        // Also creates the view when none exists, so a removal before any add still instantiates
        // the prefab.
        if(m_buff_view == null)
        {
            AddGameobject();
        }

        if(m_buff_view == null)
        {
            Debug.LogError("hero_buff.prefab doesn't have HeroBuffView component!!!");
            return;
        }

        m_buff_view.RemoveBuff(buff_id);
    }
}
