/// <summary>
/// Int attribute keys of a world-map troop's role data.
/// </summary>
public enum RoleAttribute
{
    ROLE_ATTR_ARMY_OBJECTIVE = 10001,
    ROLE_ATTR_BEGIN_TIME,
    ROLE_ATTR_END_TIME,
    ROLE_ATTR_SRC_POS_X,
    ROLE_ATTR_SRC_POS_Y,
    ROLE_ATTR_DST_POS_X,
    ROLE_ATTR_DST_POS_Y,
}
