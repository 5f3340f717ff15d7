/*
 * Shows a goods item as a count and an icon, using the Text at icon/num and the Image at icon/ico;
 * both are looked up once in Awake, so Render must run after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodsViewComponent : MonoBehaviour
{
	private Text countTxt;
	private Image icon;
	private void Awake()
	{
		var itemTr = transform;
		countTxt = UIUtility.GetComponentFromChild<Text>(itemTr, "icon/num");
		icon = UIUtility.GetComponentFromChild<Image>(itemTr, "icon/ico");
	}

    public void Render(Goods goods)
    {
        countTxt.text = goods.Count.ToString();
        icon.sprite = goods.GetIcon();
    }

}
