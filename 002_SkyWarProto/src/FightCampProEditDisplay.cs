/*
 * Holds a camp-property-edit record and uses the base Display unchanged.
 */
using SkyWarProto;

internal class FightCampProEditDisplay : FightBaseDisplay
{
    public BatLogCampProEdit m_camp_pro_edit;

}
