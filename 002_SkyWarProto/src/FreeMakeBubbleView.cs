/// <summary>
/// Free-make building bubble with priority 2; Awake routes clicks on its bg button to OnClick.
/// </summary>
public class FreeMakeBubbleView : BuildingBubbleView
{
    public override int GetPriority()
    {
        return 2;
    }

    private void Awake()
    {
        var tran = transform;
        var btn = UIUtility.GetComponentFromChild<UnityEngine.UI.Button>(tran, "bg");
        btn.onClick.AddListener(OnClick);
    }
}
