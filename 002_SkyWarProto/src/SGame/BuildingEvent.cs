/*
 * Numbers building work events 0 to 2 and upgrade events 3 to 6, each group beginning with its
 * start event.
 */
namespace SGame
{
    public enum BuildingEvent
    {
        StartWork = 0,
        WorkFinished = 1,
        WorkCanceled = 2,
        
        StartUpgrade = 3,
        UpgradeFinished = 4,
        UpgradeCanceled = 5,
        UpgradeImmediatelyFinish = 6
    }
}
