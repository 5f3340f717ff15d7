/*
 * Shows one equipment's icon; Awake caches the child Image named "icon", so Render only works
 * after Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

public class EquipmentUpgradeUnlockItem : MonoBehaviour
{
    private Image icon;

    void Awake()
    {
        Transform tr = this.transform;
        this.icon = UIUtility.GetComponentFromChild<Image>(tr, "icon");
    }

    public void Render(ResEquipment e)
    {
        this.icon.sprite = GameUtils.LoadEquipmentIcon(e);
    }

}
