/*
 * Pooled store of Demand objects, registered for the demand data type.
 */
using UnityEngine;

[RegisterDrivenDataMgrAttribute((int)DataType.Data_Demand)]
public class DemandDataMgr : DrivenDataMgr<Demand>
{
    public DemandDataMgr()
    {

    }
}
