/*
 * Troop definitions covering states and events for troops, members and world-map troops; formation
 * positions; level results and item types. It also has interfaces for picking a troop for a world
 * target, giving a world position and toggling a guide effect on a scene actor.
 */
using UnityEngine;

public enum TroopState
{
    /// <summary>
    /// Free is 0, so a default-initialised TroopState is Free.
    /// </summary>
    Free = 0,
    Challenge = 1,
    Patrol = 2,
    PatrolComplete = 3,
    // The free state under the names the windows use.
    None = Free,
    Idle = Free,
    STAY = Free
}

public enum TroopEvent
{
    StartPatrol = 0,
    FinishPatrol = 1,
    GetReward = 2
}

public enum TroopMemberState
{
    /// <summary>
    /// Normal is 0, so a default TroopMemberState is Normal.
    /// </summary>
    Normal = 0,
    Tired = 1,
    Wounded = 2
}

public enum TroopPositionType
{
    Front = 0,
    Backend = 1,
    /// <summary>
    /// The lower-case names and Defence share Front's and Backend's values, so they compare equal,
    /// and ToString on a shared value may return any of its names.
    /// </summary>
    front = Front,
    back = Backend,
    Defence = Front
}

public enum MapTroopState
{
    Free = 0,
    AttackMine = 1,
    Attack = 2,
    AttackWait = 3,
    Recall = 4,
    Destroy = 5,
    RecallMine = 6,
    Mineing = 7,
    // The names the windows use: no map duty, and on the way to a target.
    None = Free,
    Idle = Free,
    Marching = Attack
}

/// <summary>
/// World troops use their own state set, which does not line up with MapTroopState: Attack is 2
/// there and 3 here.
/// </summary>
public enum WorldTroopState
{
    Idle = 0,
    March = 1,
    MarchBack = 2,
    Attack = 3,
    MarchToMine = 4,
    MarchBackFromMine = 5,
    Diggest = 6
}

public enum WorldTroopEvent
{
    StartMarch = 0,
    StartMarchBack = 1,
    Arrived = 2,
    AttackCompleted = 3,
    Recall = 4,
    OccupyMineDefeat = 5,
    StartMarchToMine = 6,
    StartMarchBackFromMine = 7
}

public enum LevelResult
{
    ChallengeVictory = 0,
    PatrolVictory = 1,
    PickMail = 2,
    Failure = 3,
    /// <summary>
    /// Victory is another name for ChallengeVictory, value 0.
    /// </summary>
    Victory = ChallengeVictory
}

public enum ItemType
{
    SoulStone = 3,
    Hero = 8
}

public interface IHandleWorldTroopSelectWindowDelegate
{
    Vector2 GetTargetPos();

    string GetSelectButtonText();

    /// <summary>
    /// The bool result answers the choice of the given Troop.
    /// </summary>
    bool OnSelectTroop(Troop t);

    bool IsAttackBehaviour();
}

public interface IWorldPositionProvider
{
    Vector2 GetCurrentWorldPosition();
}

public interface ISceneActorGuideEffect
{
    void ShowGuideEffect();

    void HideGuideEffect();
}
