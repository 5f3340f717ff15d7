/*
 * Draws one shop cell in one of two modes. Render with counts draws a buildable entry, and
 * single-argument Render draws a locked one. Both set the visibility of the same group of widgets,
 * so a reused cell does not keep the other mode's look. The building model is loaded
 * asynchronously under icon and tinted once the load finishes: white for buildable, black and
 * frozen for locked. OnRecycled cancels pending loads for this cell, and OnClick passes
 * buildingInfo to onSelectBuildingItem, which the window sets or clears.
 */
using System;
using zenrelin;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class ShoppingItemViewComponent : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView, IHideEnhanceCell
{
    /// <summary>
    /// GetModelPath appends the model name and ".prefab" to this prefix. For example, "X" becomes
    /// ".../Building/X.prefab".
    /// </summary>
    private const string BUILDING_ICON_PATH_PREFIX = "Assets/XGame/Resources/UI/Model/Building/";

    public Transform    icon;
    public Transform    iconLocatorTr;
    public Text         nameLabel;
    public Text         priceLabel;
    public Text         numberLabel;
    public Text         tipLabel;
    public Text         numberFullLabel;
    public Text         unlockTipLabel;
    public GameObject   numberFullBg;
    public GameObject   lockObj;
    public GameObject   shopModel;
    public Image        bg;
    public Image        nameBg;
    public Image        currency;
    public Text         desLabel;

    private ResBuildingShop buildingInfo;
    
    public ResBuildingShop      BuildingInfo
    {
        get { return buildingInfo; }
    }

    /// <summary>
    /// Set by the window for buildable cells, and set to null for locked or recycled cells.
    /// </summary>
    public Action<ResBuildingShop> onSelectBuildingItem;

    private static Color normalColor = Color.white;
    private static Color lockColor = Color.black;

    public void Render(ResBuildingShop info, int existingNum, int maxNum)
    {
        buildingInfo = info;
        shopModel.SetActive(true);

        nameLabel.text = info.name;
        currency.sprite = UIUtility.GetItemIcon(info.pricetype);

        // Shows the plain price when the bag holds enough of the price item. Otherwise the price
        // is formatted through text 100081.
        if (info.price <= TCoreSystem<BagSys>.Instance.GetItemNumByID(info.pricetype))
        {
            priceLabel.text = "" + info.price;
        }
        else
        {

            priceLabel.text = TextData.GetText(100081,new string[] {info.price + ""});
        }

        var numberLabelStr = EZFunTools.LinkStr(existingNum, "/", maxNum);
        // Once existingNum reaches maxNum (for example "2/2"), the count and price are hidden and
        // the full label shows the count string. Below the limit (for example "1/2"), the count
        // and price show instead. A maxNum of 0 always counts as full.
        if (existingNum >= maxNum)
        {
            var numberLabelGo = numberLabel.transform.parent.gameObject;
            numberLabelGo.SetActive(false);

            var numberFullLabelGo = numberFullLabel.transform.parent.gameObject;
            numberFullLabelGo.SetActive(true);
            numberFullBg.SetActive(true);
            
            var priceLabelGo = priceLabel.transform.parent.gameObject;
            priceLabelGo.SetActive(false);

            numberFullLabel.text = numberLabelStr;
        }
        else
        {
            var numberLabelGo = numberLabel.transform.parent.gameObject;
            numberLabelGo.SetActive(true);

            var numberFullLabelGo = numberFullLabel.transform.parent.gameObject;
            numberFullLabelGo.SetActive(false);
            numberFullBg.SetActive(false);

            var priceLabelGo = priceLabel.transform.parent.gameObject;
            priceLabelGo.SetActive(true);
            
            numberLabel.text = numberLabelStr;
        }

        // The tint runs only after a successful load. Resetting it to white clears a black tint
        // left on a model from a locked render.
        LoadIcon(info.initModel, icon, () =>
        {
            var skel = icon.GetComponentInChildren<SkeletonGraphic>();
            if (skel != null)
            {
                skel.color = normalColor;
            }
        });

        tipLabel.text = TextData.GetText(202702);
        var isShowTip = TCoreSystem<BuildingSys>.Instance.IsShowTip(info.ID);
        tipLabel.transform.parent.gameObject.SetActive(isShowTip);

        lockObj.SetActive(false);
        bg.color = normalColor;
        nameBg.color = normalColor;

        // A property description is shown only for the Other building category.
        if (info.type == (int) BuildingCategory.Other)
        {
            desLabel.gameObject.SetActive(true);
            desLabel.text = GetPropertyDes(info);
        }
        else
        {
            desLabel.gameObject.SetActive(false);
        }
    }

    public void Render(ResBuildingShop info)
    {
        buildingInfo = info;
        LoadIcon(info.initModel, icon, () =>
        {
            var skel = icon.GetComponentInChildren<SkeletonGraphic>();
            if (skel != null)
            {
                // Locked models are tinted black and frozen.
                skel.color = lockColor;
                skel.freeze = true;
            }
        });

        tipLabel.transform.parent.gameObject.SetActive(false);
        priceLabel.transform.parent.gameObject.SetActive(false);
        numberLabel.transform.parent.gameObject.SetActive(false);
        numberFullLabel.transform.parent.gameObject.SetActive(false);
        numberFullBg.SetActive(false);

        shopModel.SetActive(true);
        lockObj.SetActive(true);
        unlockTipLabel.text = TextData.GetText(202703, new string[] {info.lockLevel.ToString()});
        nameLabel.text = info.name;
        bg.color = lockColor;
        nameBg.color = lockColor;

        if (info.type == (int) BuildingCategory.Other)
        {
            desLabel.gameObject.SetActive(true);
            desLabel.text = GetPropertyDes(info);
        }
        else
        {
            desLabel.gameObject.SetActive(false);
        }
    }

    public static string GetModelPath(string modelName)
    {
        var iconPath = BUILDING_ICON_PATH_PREFIX + modelName + ".prefab";
        return iconPath;
    }
    
    private void LoadIcon(string iconName, Transform parentTransform, Action cb)
    {
        // Existing children are removed before the load starts. If the load fails, the icon stays
        // empty.
        GameUtils.RemoveChildren(parentTransform);
        var iconPath = GetModelPath(iconName);
        TCoreSystem<FastLoader>.Instance.LoadAsync(iconPath, this, (succ, obj) =>
        {
            if (!succ)
            {
                return;
            }

            GameObject iconGameObject = obj as GameObject;
            var go = Instantiate(iconGameObject);
            var t = go.transform;
            // The new model is placed at the parent's local origin, with unit scale and no
            // rotation.
            t.SetParent(parentTransform);
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
            t.localRotation = Quaternion.identity;
            if (cb != null)
            {
                cb();
            }
        });
    }

    private string GetPropertyDes(ResBuildingShop info)
    {
        // The text id is 203300 plus propertyType, filled with the percentage string.
        var str = TextData.GetText(203300 + info.propertyType, new string[]{GetPercentStr(info.propertyParams)});
        return str;
    }
    
    private string GetPercentStr(int val)
    {
        // Scales by 0.1 and truncates. For example, 1234 gives 123.
        return ((int) (val * 0.001f * 100f)).ToString();
    }

    public override void OnRecycled()
    {
        base.OnRecycled();

        // Cancels loads that were started with this cell as owner, so a late callback cannot drop
        // a model into a reused cell.
        TCoreSystem<FastLoader>.Instance.CancelLoad(this);
    }

    public void OnClick()
    {
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        if (onSelectBuildingItem != null)
        {
            onSelectBuildingItem(buildingInfo);
        }
    }

    public void OnCellHide()
    {
        // Hides the model when the window reports this cell as hidden.
        shopModel.SetActive(false);
    }
}
