/*
 * Declares a data manager for BuildingInfo records, adding nothing beyond its base.
 */
using zenrelin;
using SkyWarProto;
using System.Runtime.CompilerServices;

[RegisterDrivenDataMgr(-102)]
public class BuildingInfoMgr : DrivenDataMgr<BuildingInfo>
{
}
