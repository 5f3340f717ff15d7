/*
 * Drives the Spine skeleton animation of one SceneActor and runs one-shot callbacks when named
 * animations complete. AttachActor links the actor. The animation callbacks are added to the
 * actor's view component in Start and OnEnable, or lazily in PlayAnimation if the actor was not
 * attached yet, and removed in OnDisable. PlayAnimation plays on track 0. OnAnimComplete looks up
 * callbacks by lowercased animation name, then runs and drops them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorController : MonoBehaviour
{
	protected SceneActor m_SceneActor = null;
	public SceneActor Actor { get { return m_SceneActor; } }
	protected ActorStateMachineComponent m_StateMachineComponent;

	public enum ActorAnimCbType
	{
		Compelete = 0,
	}
	/// <summary>
	/// Keyed by lowercased animation name; several callbacks for one name are combined into one
	/// multicast delegate.
	/// </summary>
	private Dictionary<string, System.Action> SpecificOncompeleteCallback = new Dictionary<string, System.Action>();

	/// <summary>
	/// Hero actors with a view component use that component's skeleton, read fresh on every access.
	/// Other actors use the first SkeletonAnimation under this object, cached after the first
	/// lookup.
	/// </summary>
	private Spine.Unity.SkeletonAnimation m_SkeletonAnimation {
		get {
			if (m_SceneActor is HeroActor && (m_SceneActor as HeroActor).HeroViewComponent != null)
				return (m_SceneActor as HeroActor).HeroViewComponent.m_anim;
			else {
				if (_m_SkeletonAnimation == null) {
					_m_SkeletonAnimation = GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
					return _m_SkeletonAnimation;
				} else
					return _m_SkeletonAnimation;
			}
		}
	}
	private Spine.Unity.SkeletonAnimation _m_SkeletonAnimation;

	void Awake()
	{
		_m_SkeletonAnimation = GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
	}

	void Start()
	{
        RegisterEvent();
	}

    void RegisterEvent()
    {
		// If the actor is not attached yet, nothing is registered here, and registration is left
		// to PlayAnimation.
		if (m_SkeletonAnimation == null)
			return;

        if(m_SceneActor != null && m_SceneActor.m_ViewComponent != null)
        {
            m_SceneActor.m_ViewComponent.AddHeroAnimCallBack(OnRebuild, OnAnimStart, OnAnimInterrupt, OnAnimDispose, OnAnimComplete, OnAnimEvent);
		    m_add_call_back_flag = true;
        }
    }

    void UnRegisterEvent()
    {
        if (m_SkeletonAnimation == null)
            return;

        if (m_SceneActor != null && m_SceneActor.m_ViewComponent != null)
        {
            m_SceneActor.m_ViewComponent.RemoveHeroAnimCallBack(OnRebuild, OnAnimStart, OnAnimInterrupt, OnAnimDispose, OnAnimComplete, OnAnimEvent);
		    m_add_call_back_flag = false;
        }
    }

    void OnEnable()
	{
		RegisterEvent ();
	}

    void OnDisable()
	{
		UnRegisterEvent ();
	}

    void Destroy()
	{
        UnRegisterEvent();
	}

    public void OnRebuild(Spine.Unity.SkeletonRenderer skeletonRenderer)
    {

    }
     
	public Spine.TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) 
	{
		return m_SkeletonAnimation.state.SetAnimation(trackIndex, animationName, loop);
	}

	public void SetSkin(string name)
	{
		m_SkeletonAnimation.Skeleton.SetSkin(name);
	}

    public float TimeScale 
    {
        get{ return m_SkeletonAnimation.timeScale;}
        set{ m_SkeletonAnimation.timeScale = value;}    
    }
		

	public virtual void AttachActor(SceneActor actor)
	{
		m_SceneActor = actor;
		
		m_StateMachineComponent = actor.GetActorComponent<ActorStateMachineComponent>();
	}
	
	public virtual void DetachActor()
	{
		m_SceneActor = null;
		// The callbacks went on the detached actor's models; a pooled instance registers anew in its next PlayAnimation.
		m_add_call_back_flag = false;
	}
	
	public SceneActor GetSceneActor()
	{
		return m_SceneActor;
	}

    public void OnActorRecycled()
    {
        
    }

    protected void OnAnimStart(Spine.TrackEntry trackEntry)
	{
	
	}

	protected void OnAnimInterrupt(Spine.TrackEntry trackEntry)
	{
		
	}

	protected void OnAnimDispose(Spine.TrackEntry trackEntry)
	{
		
	}
	
	protected void OnAnimComplete(Spine.TrackEntry trackEntry)
	{
		trackEntry.mixDuration = 0f;
		// Names are lowercased to match the keys written by AddCallback. Spine also reports
		// completion at the end of each loop, so a callback on "idle" or "walk" runs after the
		// first loop.
		var anim_name = trackEntry.animation.Name.ToLower();
		if (SpecificOncompeleteCallback.ContainsKey(anim_name) && SpecificOncompeleteCallback[anim_name] != null)
		{
			// The entry is removed before the callback runs, so each registration fires once. A
			// callback that registers again for the same name stays for the next completion.
			// Example: PlayAnimWithCallBack("Attack", cb) stores cb under "attack"; when that
			// animation completes, cb runs and the key is gone.
			var temp = SpecificOncompeleteCallback[anim_name];
			SpecificOncompeleteCallback.Remove(anim_name);
			temp();
		}
	}

	protected void OnAnimEvent(Spine.TrackEntry trackEntry, Spine.Event e)
	{

	}

	/*
	 * 播放动画统一接口，未添加回调时先添加回调
	 */
	public void PlayAnimation(string anim)
	{
		// The flag keeps this lazy registration from adding the callbacks a second time.
		if(!m_add_call_back_flag && m_SceneActor!= null && m_SceneActor.m_ViewComponent!=null)
		{
            m_SceneActor.m_ViewComponent.AddHeroAnimCallBack(OnRebuild, OnAnimStart, OnAnimInterrupt, OnAnimDispose, OnAnimComplete, OnAnimEvent);
		    m_add_call_back_flag = true;
		}

		try {
			// Only "idle" and "walk" loop; every other name plays once, replacing whatever was on
			// track 0.
			if (anim == "idle" || anim == "walk")
				SetAnimation (0, anim, true);
			else
				SetAnimation(0, anim, false);
		} catch (System.ArgumentException e) {
			Debug.LogException(e);		
		}       
	}
		
	public void PlayAnimWithCallBack(string anim, System.Action call_back)
	{
		// A null or empty name calls back at once without playing anything.
		if(string.IsNullOrEmpty(anim))
			call_back();
		else
		{
			PlayAnimation(anim);		
			AddCallback(anim, call_back, ActorAnimCbType.Compelete);		
		}
	}
    //只注册动画完成回调，不播放动画
    public void SetAniCompleteCallBack(string anim, System.Action callback = null)
    {
        // Only stores the callback. It fires the next time an animation with that name completes,
        // whoever started that animation.
        AddCallback(anim, callback);
    }
    void AddCallback(string anim, System.Action call_back, ActorAnimCbType cb_type = ActorAnimCbType.Compelete)
	{
		var anim_name = anim.ToLower();
		if (cb_type == ActorAnimCbType.Compelete && call_back != null)
		{
			if (SpecificOncompeleteCallback.ContainsKey(anim_name))
				SpecificOncompeleteCallback[anim_name] += call_back;
			else
				SpecificOncompeleteCallback.Add(anim_name, call_back);
		}
	}
	public void RemoveCallback(string anim, ActorAnimCbType cb_type = ActorAnimCbType.Compelete)
	{
		var anim_name = anim.ToLower();
		if (cb_type == ActorAnimCbType.Compelete)
		{
			// Drops every callback stored under that name, not just one.
			if (SpecificOncompeleteCallback.ContainsKey(anim_name))
				SpecificOncompeleteCallback.Remove(anim_name);
		}
	}

	/// <summary>
	/// True while this controller's callbacks are on the actor's view component. RegisterEvent and
	/// PlayAnimation set it; UnRegisterEvent and DetachActor clear it.
	/// </summary>
	bool m_add_call_back_flag = false;
}
