/*
 * Registers the equipment data manager, which stores UserEquipment records, under the Equipment
 * account-driven type.
 */
using SkyWarProto;

[RegisterDrivenDataMgr((int)AccountDrivenType.Equipment)]
public class EquipMgr :  DrivenDataMgr<UserEquipment>
{
    public EquipMgr() 
    {
        
    }
}
