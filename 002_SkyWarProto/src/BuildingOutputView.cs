/*
 * Building bubble showing an output icon: Awake finds the image at icon/icon and wires the icon
 * button to OnClick, and UpdateInfo swaps the sprite.
 */
using UnityEngine;

public class BuildingOutputView : BuildingBubbleView
{
	UnityEngine.UI.Image icon;

    private void Awake()
    {
        var tran = transform;
        icon = UIUtility.GetComponentFromChild<UnityEngine.UI.Image>(tran, "icon/icon");
        var btn = UIUtility.GetComponentFromChild<UnityEngine.UI.Button>(tran, "icon");
        btn.onClick.AddListener(OnClick);
    }

    public void UpdateInfo(Sprite iconSprite)
    {
        icon.sprite = iconSprite;
    }
}
