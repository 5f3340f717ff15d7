/*
 * Caches the IsoTransform of an actor's instantiated GameObject while the instance exists, and
 * calls a position-update hook on each update. TryUpdatePos and the two Spine callback hooks are
 * empty virtual methods that subclasses fill in.
 */
using Assets.UltimateIsometricToolkit.Scripts.Core;
using UnityEngine;

public class ActorViewComponent : ActorComponent
{
    private IsoTransform _currentIsoTrans;
    public override UpdateType m_UpdateType
    {
        get
        {
            return UpdateType.Normal;
        }
    }

    public IsoTransform m_CurrentIsoTrans
    {
        get { return _currentIsoTrans; }
    }

    public override void OnActorInst(SceneActor actor)
	{
		base.OnActorInst(actor);
		// Looked up once per instantiation; this stays null if the instance GameObject has no
		// IsoTransform component.
		_currentIsoTrans = m_OwnerActor.m_ActorInstance.m_GameObject.GetComponent<IsoTransform>();
	}

	public override void OnActorUnInst(SceneActor actor)
	{
		base.OnActorUnInst(actor);
		// Cleared on uninstantiation so m_CurrentIsoTrans no longer exposes a transform from the
		// removed instance.
		_currentIsoTrans = null;
	}

	public override void Update()
	{
		// Passes isForceUpdate as false; the base TryUpdatePos does nothing, so movement only
		// happens in overriding classes.
		TryUpdatePos();
	}
	
	public virtual void TryUpdatePos(bool isForceUpdate = false) {
	}

    /// <summary>
    /// Both Spine callback hooks are empty here; an overriding class is expected to detach or
    /// attach the six given delegates on its skeleton.
    /// </summary>
    public virtual void RemoveHeroAnimCallBack(Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate on_rebuild,
        Spine.AnimationState.TrackEntryDelegate on_start, Spine.AnimationState.TrackEntryDelegate on_interrupt,
        Spine.AnimationState.TrackEntryDelegate on_dispose, Spine.AnimationState.TrackEntryDelegate on_complete,
        Spine.AnimationState.TrackEntryEventDelegate on_event)
	{}

    public virtual void AddHeroAnimCallBack(Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate on_rebuild,
        Spine.AnimationState.TrackEntryDelegate on_start, Spine.AnimationState.TrackEntryDelegate on_interrupt,
        Spine.AnimationState.TrackEntryDelegate on_dispose, Spine.AnimationState.TrackEntryDelegate on_complete,
        Spine.AnimationState.TrackEntryEventDelegate on_event)
	{
	}
}
