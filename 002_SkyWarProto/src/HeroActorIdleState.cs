/*
 * Loops the hero's idle animation and, after a random number of plays, inserts one idle2 play
 * before drawing a new count. The loop runs only in a MainLandSceneController scene; elsewhere
 * idle is played with no completion delegate. SetIdleCountRange fills the shared static range from
 * ConstantData and must run before Enter, because until then both bounds are 0.
 */
using UnityEngine;

public class HeroActorIdleState : HeroActorStateBase
{
	private static int m_minIdleCount;


	private static int m_maxIdleCount;


	private int m_idleCount;


	private int m_count;


	private bool m_isExitIdleState;


	public HeroActorIdleState(SceneActor actor, HeroBlackboard blackboard) : base(actor, blackboard)
	{
	}

	
	public override void Enter()
	{
		base.Enter();
		this.m_isExitIdleState = false;
		this._ResetIdleCount();
		SceneController currentSceneController = TCoreSystem<SceneMgr>.Instance.CurrentSceneController;
		if (currentSceneController is MainLandSceneController)
		{
			this.PlayAnimation("idle", new System.Action(this._OnIdleAniComplete));
		}
		else
		{
			this.PlayAnimation("idle", null);
		}
	}


	private void _OnIdleAniComplete()
	{
		// Stops a completion that arrives after Exit from restarting the loop.
		if (this.m_isExitIdleState)
		{
			return;
		}
		this.m_count++;
		// With m_idleCount 3, idle plays three times (once in Enter, twice here) and the third
		// completion switches to idle2.
		if (this.m_count < this.m_idleCount)
		{
			this.PlayAnimation("idle", new System.Action(this._OnIdleAniComplete));
			return;
		}
		this.PlayAnimation("idle2", delegate ()
		{
			this._ResetIdleCount();
			this.PlayAnimation("idle", new System.Action(this._OnIdleAniComplete));
		});
	}


	public override void Exit()
	{
		base.Exit();
		this.m_isExitIdleState = true;
		this.ClearAnimationCallback("idle");
		this.ClearAnimationCallback("idle2");
	}


	private void _ResetIdleCount()
	{
		this.m_count = 0;
		// Unity's integer Random.Range excludes the max, so a range of 2 to 5 yields 2, 3 or 4; a
		// count of 0 or 1 reaches idle2 after the first play.
		this.m_idleCount = UnityEngine.Random.Range(HeroActorIdleState.m_minIdleCount, HeroActorIdleState.m_maxIdleCount);
	}


	public static void SetIdleCountRange()
	{
		HeroActorIdleState.m_minIdleCount = ConstantData.GetValue(10423);
		HeroActorIdleState.m_maxIdleCount = ConstantData.GetValue(10424);
	}

}
