using System;
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

/// <summary>
/// UI helpers shared by windows and cells (BaseUI wraps most of them). The Transform helpers are
/// also extension methods.
/// </summary>
public static class UIUtility
{
    private static readonly string[] s_qualityColors = { "#ffffff", "#3cd23c", "#3c8cff", "#b44bff", "#ff9628", "#ff3c3c" };

    private static readonly string[] s_attrNames = { "Health", "Attack", "SkillAttack", "PhysicsDefense", "SkillDefense", "Critical", "Dodge", "Speed" };

    /// <summary>
    /// First text id of the attribute labels; they follow in the order of s_attrNames.
    /// </summary>
    private const int ATTR_TEXT_ID_BEGIN = 100070;

    public static T GetComponentFromChild<T>(this Transform trans, string path) where T : Component
    {
        Transform child = trans.Find(path);
        return child == null ? null : child.GetComponent<T>();
    }

    public static T GetOrAddComponent<T>(this Transform trans) where T : Component
    {
        return TortaDorTools.GetOrAddComponent<T>(trans.gameObject);
    }

    public static RectTransform rectTransform(this Transform trans)
    {
        return trans as RectTransform;
    }

    public static InputField GetInputField(Transform trans, string path)
    {
        return GetComponentFromChild<InputField>(trans, path);
    }

    /// <summary>
    /// The position of trans on the screen, as the UI camera sees it.
    /// </summary>
    public static Vector2 GetScreenPos(this Transform trans)
    {
        return RectTransformUtility.WorldToScreenPoint(TCoreSystem<UISys>.Instance.UICamera, trans.position);
    }

    /// <summary>
    /// Shows the child called name and hides its siblings.
    /// </summary>
    public static void ShowChild(this Transform trans, string name)
    {
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform child = trans.GetChild(i);
            child.gameObject.SetActive(child.name == name);
        }
    }

    /// <summary>
    /// Shows the first count children and hides the rest.
    /// </summary>
    public static void ShowChild(this Transform trans, int count)
    {
        for (int i = 0; i < trans.childCount; i++)
        {
            trans.GetChild(i).gameObject.SetActive(i < count);
        }
    }

    public static void SetActive(Transform trans, bool state)
    {
        trans.gameObject.SetActive(state);
    }

    public static void SetParent(Transform parent, Transform child)
    {
        child.SetParent(parent, false);
    }

    public static void SetLabel(Transform trans, string label)
    {
        SetLabel(trans.GetComponent<Text>(), label);
    }

    public static void SetLabel(Text text, string label)
    {
        text.text = label;
    }

    public static void SetFilled(Transform trans, float value)
    {
        trans.GetComponent<Image>().fillAmount = value;
    }

    /// <summary>
    /// Star level n shows the first n stars under trans.
    /// </summary>
    public static void SetStar(Transform trans, int starLevel)
    {
        ShowChild(trans, starLevel);
    }

    public static void SetImageGray(Transform trans, bool gray)
    {
        SetImageGray(trans.GetComponent<Image>(), gray);
    }

    public static void SetImageGray(Image image, bool gray)
    {
        image.color = gray ? Color.gray : Color.white;
    }

    public static void LoadIcon(Transform trans, string path, string name)
    {
        LoadIcon(trans.GetComponent<Image>(), path, name);
    }

    public static void LoadIcon(Image image, string path, string name)
    {
        image.sprite = GameUtils.LoadUISprite(path + name);
    }

    public static Sprite GetItemIcon(int itemId)
    {
        return (TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(itemId) as ResItem).GetIconSprite();
    }

    public static string GetItemName(int itemId)
    {
        return TCoreSystem<BagSys>.Instance.GetItemName(itemId);
    }

    public static void SetEquipmentIcon(Transform trans, ResEquipment equip)
    {
        trans.GetComponent<Image>().sprite = GameUtils.LoadEquipmentIcon(equip);
    }

    public static void SetQualityFrame(Transform trans, int quality)
    {
        LoadIcon(trans, "Common/", "quality_frame_" + quality);
    }

    /// <summary>
    /// Wraps str in the rich-text color of quality 1 (white) to 6 (red); other qualities leave it
    /// plain.
    /// </summary>
    public static string AddQualityColor(this string str, int quality)
    {
        if (quality < 1 || quality > s_qualityColors.Length)
        {
            return str;
        }
        return "<color=" + s_qualityColors[quality - 1] + ">" + str + "</color>";
    }

    public static int GetAttrTextId(string attrName)
    {
        return ATTR_TEXT_ID_BEGIN + Array.IndexOf(s_attrNames, attrName);
    }

    public static string GetHeroModelPath(string model)
    {
        return GameUtils.ResourceRefPath + "UI/Model/Characters/" + model + ".prefab";
    }

    /// <summary>
    /// Replaces what parent holds with the model prefab.
    /// </summary>
    public static void SetHeroModelIcon(Transform parent, string model)
    {
        parent.RemoveChildren();
        GameUtils.InstantiateGameObject("UI/Model/Characters/" + model + ".prefab", parent);
    }

    public static void SetBuildingModelIcon(Transform parent, string model)
    {
        parent.RemoveChildren();
        GameUtils.InstantiateGameObject("UI/Model/Building/" + model + ".prefab", parent);
    }
}
