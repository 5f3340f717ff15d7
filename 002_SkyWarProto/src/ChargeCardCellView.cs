/*
 * One row in the charge list. SetData activates the row, stores the Charge and fills name, diamond
 * amount, price, bonus and icon from its ResDiamond config. The click handler passes that same
 * config to SGameSDKMgr.Pay.
 */
using UnityEngine;

using EnhancedUI.EnhancedScroller;
using SkyWarProto;
using UnityEngine.UI;
using zenrelin;

public class ChargeCardCellView : EnhancedScrollerCellView
{
	private Charge m_data;
    public Text product_name;
    public Text product_value;
    public Text price;
    public Text bonus;
    public Image icon; 
    public GameObject bonusObj;
    public Text bonus_text;

    void Awake()
    {
        bonus_text.text = "Bonus";
    }


    //Interface         manual
    public void SetData(Charge data)
    {
        SetActive(this.transform, true);
        this.m_data = data;
        InitUIContent();
    }

    //逻辑
    /// <summary>
    /// 初始化界面数据
    /// </summary>
    private void InitUIContent()
    {
        ResDiamond res_data = m_data.GetConfig();

        product_name.text = res_data.name;
        product_value.text = res_data.diamond.ToString();
        price.text = res_data.priceLabel;

        // Bonus choice: fRewardnum when inum is 0, else norRewardnum if positive, else no bonus
        // block; e.g. inum 2 with norRewardnum 0 hides it.
        if (m_data.inum == 0)
        {
            bonusObj.SetActive(true);
            bonus.text = res_data.fRewardnum.ToString();
        }
        else if (res_data.norRewardnum > 0)
        {
            bonusObj.SetActive(true);
            bonus.text = res_data.norRewardnum.ToString();
        }
        else
        {
            bonusObj.SetActive(false);
        }

        icon.sprite = GameUtils.LoadUISprite("Gems/"+ res_data.icon);
        // Resizes the image to the loaded sprite's own size.
        icon.SetNativeSize();
    }


    public void OnClickCharge()
    {
        Debug.Log("OnClickCharge");

        SGameSDKMgr.Instance.Pay(m_data.GetConfig());
    }
}
