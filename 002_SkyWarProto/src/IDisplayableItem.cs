/*
 * Items the UI can show as icon, count, name and description, and sources that supply one.
 */
using UnityEngine;

/// <summary>
/// 能够通用的UI显示的内容提供者
/// </summary>
public interface IDisplayableItem
{
    Sprite GetIcon();
    int GetCount();
    string GetName();
    string GetDes();
}

public interface IResItemDataSoure
{
    IDisplayableItem GetDisplayableItem();
}
