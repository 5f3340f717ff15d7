/*
 * Drives a Spine-animated actor that owns two models, a front one and a back one, and shows only
 * one of them at a time. On instantiation it finds the model container under the actor and asks
 * subclasses for a model name and both model objects; on uninstantiation it destroys them.
 * SetDirection picks the visible model and its flip. When the visible model changes, the last
 * animation name recorded by PlayAnimation is reapplied to the newly shown skeleton through
 * RefreshAnimation. Callbacks are attached to and removed from both skeletons together, so
 * listeners keep firing whichever model is showing.
 */
using System;
using Spine.Unity;

using UnityEngine;

public abstract class DirectionalActorViewComponent : ActorViewComponent
{
    /// <summary>
    /// Skeleton of whichever model is marked as shown; before the first SetDirection the flag is
    /// false, so this returns the back skeleton.
    /// </summary>
    public SkeletonAnimation m_anim
    {
        get
        {
            if (m_isCurrentUsingFrontModel)
            {
                return m_frontAnim;
            }
            else
            {
                return m_backAnim;
            }
        }
    }
    public GameObject CurrentModel
    {
        get
        {
            if (m_isCurrentUsingFrontModel)
            {
                return m_frontModelObj;
            }
            else
            {
                return m_backModelObj;
            }
        }
    }
    /// <summary>
    /// Container transform found under the actor in OnActorInst, using the path from
    /// GetModelContainerPath.
    /// </summary>
    protected Transform  m_modelParentTr;
    private GameObject m_frontModelObj;
    private GameObject m_backModelObj;

    private SkeletonAnimation  m_frontAnim;
    private SkeletonAnimation  m_backAnim;

    /// <summary>
    /// Stays false until the first SetWhichModelToDisplay, which then fires OnModelChanged even
    /// when the chosen side matches the default back-model flag.
    /// </summary>
    private bool m_isModelInitialized = false;
    private bool m_isCurrentUsingFrontModel = false;

    /// <summary>
    /// Last name passed to PlayAnimation; RefreshAnimation reapplies it after a model switch.
    /// </summary>
    private string m_currentAnimationName;
    public override void OnActorInst(SceneActor actor)
    {
        base.OnActorInst(actor);
        // m_modelParentTr is set before CreateModel runs, so the creation overrides can already
        // read it.
        m_modelParentTr = actor.gameObject.transform.Find(GetModelContainerPath());
        CreateModel(actor.m_CurrentPrefabID);
    }

    protected virtual string GetModelContainerPath ()
    {
        return "Model";
    }

    private void CreateModel (int prefabId)
    {
        string modelName = GetModelName(prefabId);
        // A null name skips creation, leaving both model objects and both skeletons unset.
        if (modelName == null)
        {
            return;
        }
        m_frontModelObj = CreateFrontModel(modelName);
        m_backModelObj = CreateBackModel(modelName);
        // Each skeleton is looked up on the model or its children, so the SkeletonAnimation may
        // sit below the model's root.
        m_frontAnim = m_frontModelObj.GetComponentInChildren<SkeletonAnimation>();
        m_backAnim = m_backModelObj.GetComponentInChildren<SkeletonAnimation>();
    }

    private void DestroyModel ()
    {
        // Both checks cover the case where CreateModel returned early and built nothing.
        if (m_frontModelObj != null)
        {
            UnityEngine.Object.Destroy(m_frontModelObj);
        }
        if (m_backModelObj != null)
        { 
            UnityEngine.Object.Destroy(m_backModelObj);
        }
    }

    protected abstract string GetModelName (int prefabId);
    protected abstract GameObject CreateFrontModel (string modelName);
    protected abstract GameObject CreateBackModel (string modelName);

    public override void OnActorUnInst(SceneActor actor)
    {
        base.OnActorUnInst(actor);
        DestroyModel();
    }

    public override void AddHeroAnimCallBack(Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate on_rebuild, Spine.AnimationState.TrackEntryDelegate on_start, Spine.AnimationState.TrackEntryDelegate on_interrupt, Spine.AnimationState.TrackEntryDelegate on_dispose, Spine.AnimationState.TrackEntryDelegate on_complete, Spine.AnimationState.TrackEntryEventDelegate on_event)
    {
        // The same listeners go on both skeletons so events arrive whichever model is active;
        // RemoveHeroAnimCallBack must be given the same delegates to detach them.
        AddSkeletonAnimCallBack(m_frontAnim, on_rebuild, on_start, on_interrupt, on_dispose, on_complete, on_event);
        AddSkeletonAnimCallBack(m_backAnim, on_rebuild, on_start, on_interrupt, on_dispose, on_complete, on_event);
    }

    public override void RemoveHeroAnimCallBack(Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate on_rebuild, Spine.AnimationState.TrackEntryDelegate on_start, Spine.AnimationState.TrackEntryDelegate on_interrupt, Spine.AnimationState.TrackEntryDelegate on_dispose, Spine.AnimationState.TrackEntryDelegate on_complete, Spine.AnimationState.TrackEntryEventDelegate on_event)
    {
        RemoveSkeletonAnimCallBack(m_frontAnim, on_rebuild, on_start, on_interrupt, on_dispose, on_complete, on_event);
        RemoveSkeletonAnimCallBack(m_backAnim, on_rebuild, on_start, on_interrupt, on_dispose, on_complete, on_event);
    }

    public virtual void SetDirection(ActorDirection dir)
    {
        ActorDirection actorDir = dir;
        // Right and Up show the back model, Left and Down the front one; Up and Down also turn
        // that model 180 degrees about Y, while Right and Left reset it to no rotation. Only the
        // shown model's rotation is set, and unlisted directions change nothing.
        switch (actorDir)
        {
            case ActorDirection.Right:
                SetWhichModelToDisplay(false);
                SetModelRotationIfNeedFlip(m_backModelObj, false);
                break;
            case ActorDirection.Left:
                SetWhichModelToDisplay(true);
                SetModelRotationIfNeedFlip(m_frontModelObj, false);
                break;
            case ActorDirection.Up:
                SetWhichModelToDisplay(false);
                SetModelRotationIfNeedFlip(m_backModelObj, true);
                break;
            case ActorDirection.Down:
                SetWhichModelToDisplay(true);
                SetModelRotationIfNeedFlip(m_frontModelObj, true);
                break;
        }
    }

    private void SetModelRotationIfNeedFlip (GameObject modelObj, bool needFlip)
    {
        if (needFlip)
        {
            modelObj.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            modelObj.transform.localRotation = Quaternion.identity;
        }
    }

    private void SetWhichModelToDisplay (bool isFront)
    {
        m_frontModelObj.SetActive(isFront);
        m_backModelObj.SetActive(!isFront);
        if (!m_isModelInitialized) // init the first time.
        {
            m_isCurrentUsingFrontModel = isFront;
            m_isModelInitialized = true;
            OnModelChanged(isFront);
        }
        else
        {
            // Later calls notify only on an actual switch, so repeated SetDirection calls on the
            // same side do not reapply the animation.
            if (m_isCurrentUsingFrontModel != isFront)
            {
                m_isCurrentUsingFrontModel = isFront;
                OnModelChanged(isFront);       
            }
        }
    }

    public bool IsFront ()
    {
        return m_isCurrentUsingFrontModel;
    }

    private void OnModelChanged (bool isFrontModel)
    {
        RefreshAnimation();
    }

    public void PlayAnimation (string anim)
    {
        // The skeleton is looked up on the shown model at call time.
        GameObject obj = m_isCurrentUsingFrontModel ? m_frontModelObj : m_backModelObj;
        SkeletonAnimation animation = obj.GetComponentInChildren<SkeletonAnimation>();
        try
        {
            // Only idle and walk loop on track 0; any other name plays once. For example
            // PlayAnimation("attack") plays once but stays recorded, so a later model switch
            // reapplies attack.
            if (anim == "idle" || anim == "walk")
            {
                animation.state.SetAnimation(0, anim, true);
            }
            else
                animation.state.SetAnimation(0, anim, false);
        }
        catch (ArgumentException ex)
        {
            // An ArgumentException from SetAnimation is logged rather than thrown, and the name is
            // still recorded below.
            Debug.LogException(ex);
        }
        m_currentAnimationName = anim;
    }

    public void RefreshAnimation ()
    {
        if (string.IsNullOrEmpty(m_currentAnimationName))
        {
            return;
        }
        GameObject obj = m_isCurrentUsingFrontModel ? m_frontModelObj : m_backModelObj;
        SkeletonAnimation animation = obj.GetComponentInChildren<SkeletonAnimation>();
        // idle2 is stored back as idle, so after a switch the actor shows idle and later refreshes
        // keep using idle.
        if (m_currentAnimationName == "idle2")
        {
            m_currentAnimationName = "idle";
        }
        // Applies the stored name to the newly shown skeleton through the component's
        // AnimationName property.
        animation.AnimationName = m_currentAnimationName;
    }
    /// <summary>
    /// Writes the same base-class iso transform position that IsoPosition reads.
    /// </summary>
    public void SetIsoPos(Vector3 isoPos)
    {
        m_CurrentIsoTrans.Position = isoPos;
    }
    
    public Vector3 IsoPosition
    {
        get
        {
            return m_CurrentIsoTrans.Position;
        }
    }

    /// <summary>
    /// Subscribes one skeleton: the rebuild hook on the renderer and the five track hooks on its
    /// AnimationState.
    /// </summary>
    private void AddSkeletonAnimCallBack(
        Spine.Unity.SkeletonAnimation animation,
        Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate on_rebuild,
        Spine.AnimationState.TrackEntryDelegate on_start,
        Spine.AnimationState.TrackEntryDelegate on_interrupt,
        Spine.AnimationState.TrackEntryDelegate on_dispose,
        Spine.AnimationState.TrackEntryDelegate on_complete,
        Spine.AnimationState.TrackEntryEventDelegate on_event)
    {
        animation.OnRebuild += on_rebuild;
        animation.AnimationState.Start += on_start;
        animation.AnimationState.Interrupt += on_interrupt;
        animation.AnimationState.Dispose += on_dispose;
        animation.AnimationState.Complete += on_complete;
        animation.AnimationState.Event += on_event;
    }

    private void RemoveSkeletonAnimCallBack(
        Spine.Unity.SkeletonAnimation animation,
        Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate on_rebuild,
        Spine.AnimationState.TrackEntryDelegate on_start,
        Spine.AnimationState.TrackEntryDelegate on_interrupt,
        Spine.AnimationState.TrackEntryDelegate on_dispose,
        Spine.AnimationState.TrackEntryDelegate on_complete,
        Spine.AnimationState.TrackEntryEventDelegate on_event)
    {
        animation.OnRebuild -= on_rebuild;
        animation.AnimationState.Start -= on_start;
        animation.AnimationState.Interrupt -= on_interrupt;
        animation.AnimationState.Dispose -= on_dispose;
        animation.AnimationState.Complete -= on_complete;
        animation.AnimationState.Event -= on_event;
    }
}
