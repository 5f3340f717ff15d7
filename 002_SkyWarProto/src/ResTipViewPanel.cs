/*
 * Fills the tip panel's fields either from an IDisplayableItem or from a plain name and
 * description. The item overload also sets the icon and count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResTipViewPanel : MonoBehaviour
{
    public Image icon;
    public Text nameTxt;
    public Text desTxt;
    public Text count;

    public void Render(IDisplayableItem item)
    {
        icon.sprite = item.GetIcon();
        nameTxt.text = item.GetName();
        // Casts to Goods, so any other IDisplayableItem throws. The count is hidden for item
        // 10028.
        if(((Goods)item).Item.ID == 10028)
        {
            count.gameObject.SetActive(false);
        }
        else
        {
            count.gameObject.SetActive(true);
            count.text = item.GetCount().ToString();
        }

        string str = item.GetDes();
        // A null or empty description is replaced with "not configured".
        desTxt.text = string.IsNullOrEmpty(str) ? "not configured" : str;
    }

    /// <summary>
    /// Sets only name and description; the icon and count keep their previous state.
    /// </summary>
    public void Render(string name,string des)
    {
        nameTxt.text = name;
        desTxt.text = des;
    }

}
