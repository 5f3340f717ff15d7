using UnityEngine;

/// <summary>
/// Values are implicit, so Idle is 0 and each later state is one more; inserting a member mid-list
/// renumbers every state after it.
/// </summary>
public enum HeroActorState
{
    /// <summary>
    /// 待机状态
    /// </summary>
    Idle,

    /// <summary>
    /// 行走状态
    /// </summary>
    Walking,

    /// <summary>
    /// 攻击状态
    /// </summary>
    Attack,

    /// <summary>
    /// 技能状态
    /// </summary>
    Skill,

    /// <summary>
    /// 突进状态用于瞬移
    /// </summary>
    Rushing,
    
    /// <summary>
    /// 受击状态
    /// </summary>
    Hited,

    /// <summary>
    /// 死亡状态
    /// </summary>
    Dead,
}

/// <summary>
/// Values are implicit from 0, so member order is part of each event's value.
/// </summary>
public enum HeroActorEvent
{
    /// <summary>
    /// 走向寻路点
    /// </summary>
    WalkTo,

    /// <summary>
    /// 已到达
    /// </summary>
    Arrived,

    /// <summary>
    /// 开始攻击
    /// </summary>
    BeginAttack,

    /// <summary>
    /// 开始放技能
    /// </summary>
    BeginSkill,

    /// <summary>
    /// 突进
    /// </summary>
    Rush,

    /// <summary>
    /// 攻击了敌人
    /// </summary>
    Attacked,

    /// <summary>
    /// 释放完了技能
    /// </summary>
    Skilled,

    /// <summary>
    /// 被击中了
    /// </summary>
    GetHit,

    /// <summary>
    /// 受击动画播放完成
    /// </summary>
    HitOver,

    /// <summary>
    /// 死亡了
    /// </summary>
    GetKilled,
}

/// <summary>
/// A state of an actor's state machine, handed to the transit delegates of BaseState.cs.
/// </summary>
public class ActorState
{
}
