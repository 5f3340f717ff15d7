/// <summary>
/// Free-upgrade building bubble with priority 3, one above the free-make bubble; Awake wires its bg
/// button to OnClick.
/// </summary>
public class FreeUpgradeBubbleView : BuildingBubbleView
{
    public override int GetPriority()
    {
        return 3;
    }

    private void Awake()
    {
        var tran = transform;
        var btn = UIUtility.GetComponentFromChild<UnityEngine.UI.Button>(tran, "bg");
        btn.onClick.AddListener(OnClick);
    }
}
