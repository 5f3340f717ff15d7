/*
 * Reads a troop's march data from the integer attribute store inherited from BaseDrivenDataModel
 * and turns it into a map position. The objective, the begin and end times and the source and
 * destination coordinates are read fresh on each property access. Only the objective and the
 * destination can be written. GetCurrentWorldPosition picks a position by objective: the player's
 * own city, a point interpolated along the march, the target while mining, or the origin for any
 * other objective.
 */
using UnityEngine;
using SkyWarProto;
public class TrackTroop : BaseDrivenDataModel, IWorldPositionProvider
{
    public int TroopId { get { return base.Id; } }

    /// <summary>
    /// The objective is stored as a plain int attribute and cast back on read; it decides which
    /// branch GetCurrentWorldPosition takes.
    /// </summary>
    public ENUMARMYOBJECTIVE TroopMapState
    {
        get
        {
            return (ENUMARMYOBJECTIVE)base.m_attributes.GetIntAttribute((int)RoleAttribute.ROLE_ATTR_ARMY_OBJECTIVE);
        }

        set
        {
            base.m_attributes.SetIntAttribute((int)RoleAttribute.ROLE_ATTR_ARMY_OBJECTIVE, (int)value);
        }
    }

    /// <summary>
    /// The begin time and ArriveTime bound the march; GetCurrentWorldPosition compares both with
    /// CountdownSys's current time.
    /// </summary>
    public int StartTime
    {
        get
        {
            return base.m_attributes.GetIntAttribute((int)RoleAttribute.ROLE_ATTR_BEGIN_TIME);
        }
    }

    public int ArriveTime
    {
        get
        {
            return base.m_attributes.GetIntAttribute((int)RoleAttribute.ROLE_ATTR_END_TIME);
        }
    }

    public Vector2 StartPosition
    {
        get
        {
            // Coordinates are stored as ints and widened to a new Vector2 on every access, so
            // changing the returned value does not touch the attributes.
            int x = base.m_attributes.GetIntAttribute((int)RoleAttribute.ROLE_ATTR_SRC_POS_X);
            int y = base.m_attributes.GetIntAttribute((int)RoleAttribute.ROLE_ATTR_SRC_POS_Y);

            return new Vector2(x, y);
        }
    }

    public Vector2 TargetPosition
    {
        get
        {
            int x = base.m_attributes.GetIntAttribute((int)RoleAttribute.ROLE_ATTR_DST_POS_X);
            int y = base.m_attributes.GetIntAttribute((int)RoleAttribute.ROLE_ATTR_DST_POS_Y);

            return new Vector2(x, y);
        }
    }

    /// <summary>
    /// Only the destination changes, while the start point and times stay as they were, so a troop
    /// already marching is interpolated from its old origin toward the new point over the same time
    /// span.
    /// </summary>
    public void SetTargetPosition(int x, int y)
    {
        m_attributes.SetIntAttribute((int)RoleAttribute.ROLE_ATTR_DST_POS_X, x);
        m_attributes.SetIntAttribute((int)RoleAttribute.ROLE_ATTR_DST_POS_Y, y);
    }
    public override void InitFromAttributes()
    {
    }

    public Vector2 GetCurrentWorldPosition()
    {
        // Each objective maps to one way of placing the troop; objectives with no case fall
        // through to the return after the switch.
        switch (this.TroopMapState)
        {
            case ENUMARMYOBJECTIVE.EARMYOBJECTIVE_NULL:
            {
                //在自己城市里
                var posInCity = TCoreSystem<WorldSys>.Instance.MyCityInfo.WorldPosition;
                return new Vector2(posInCity.x, posInCity.y);
            }
            case ENUMARMYOBJECTIVE.EARMYOBJECTIVE_ATTACKMINING:
            case ENUMARMYOBJECTIVE.EARMYOBJECTIVE_ATTACK:
            case ENUMARMYOBJECTIVE.EARMYOBJECTIVE_RECALL:
            case ENUMARMYOBJECTIVE.EARMYOBJECTIVE_RECALLMINE:
            {
                //在路上
                float t = (float)(TCoreSystem<CountdownSys>.Instance.GetCurrentTime() - this.StartTime) / (float)(this.ArriveTime - this.StartTime);
                return Vector2.Lerp(this.StartPosition, this.TargetPosition, t);
            }
            // While mining, the troop sits at the destination it marched to.
            case ENUMARMYOBJECTIVE.EARMYOBJECTIVE_MINEING:
            {
                //采集
                return TargetPosition;
            }
        }

        // Any other objective places the troop at the origin.
        return new Vector2(0, 0);
    }
}
