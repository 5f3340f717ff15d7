/*
 * Base for combat effects that places them either by isometric position or by parenting to a
 * hero's bone. Awake caches the object's IsoTransform, and its presence decides the mode:
 * SetFxPosition with a hero copies the hero's iso position once, while an effect without one is
 * parented to the bone named AttachBoneName.
 */
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Utils;

using UnityEngine;

public class FightFxBase : MonoBehaviour {

    protected IsoTransform m_cur_iso_trans;  //如果有，表示自己是一个独立的特效，可以单独控制坐标等

    public string AttachBoneName = string.Empty;
    protected bool AttachBoneFlag
    {
        get
        {
            return m_cur_iso_trans == null;
        }
    }

    void Awake()
    {
        m_cur_iso_trans = transform.GetComponent<IsoTransform>();
    }


    public void SetFxPosition(HeroActor hero, Vector3 iso_pos)
    {
        if (hero != null)
        {
            SetParenetHero(hero);
        }
        else
        {
            // With no hero, effects lacking an IsoTransform are left where they are.
            SetIsoPosition(iso_pos);
        }
    }

    void SetIsoPosition(Vector3 pos)
    {
        if(m_cur_iso_trans != null)
        {
            m_cur_iso_trans.Position = pos;
        }
    }

    void SetParenetHero(HeroActor hero)
    {
        if (hero == null || hero.HeroViewComponent == null)
            return;

        if(!AttachBoneFlag)
        {
            SetIsoTransformParent(hero.HeroViewComponent.m_CurrentIsoTrans);
        }
        else
        {
            SetTransformParent(hero.HeroViewComponent.CurrentModel);
        }
    }

    void SetIsoTransformParent(IsoTransform root)
    {
        if (root != null)
        {
            // Only the position is copied; the effect does not follow the hero afterward.
            m_cur_iso_trans.Position = root.Position;
        }
    }

    void SetTransformParent(GameObject parent_gb)
    {
        if (parent_gb == null) 
            return;

        FxAttachBones attach_bone = parent_gb.GetComponent<FxAttachBones>();
        if(attach_bone == null)
        {
            Debug.LogError("[ERROR]" + parent_gb.name + " doesn't have FxAttachBones component!!!");
            return;
        }

        Transform parent_bone = attach_bone.GetBoneByName(AttachBoneName);

        if (parent_bone != null)
        {
            // Parenting without keeping world position, then zeroing local offsets, pins the
            // effect exactly onto the bone; an unknown bone name leaves it unparented.
            transform.SetParent(parent_bone, false);
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
            transform.localScale = Vector3.one;
        }
    }


}
