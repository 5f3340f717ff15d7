/*
 * Shows a troop's hero combinations in three sections: same race, same home and relation. Show
 * clears the three containers. For each list it then either builds one row per combination from a
 * prefab or, when the list is null or empty, moves that section's placeholder text into the
 * container. It ends by playing the open animation. Hide only plays the close animation, and the
 * completion handler set in Awake then deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GenericPool;
using zenrelin;

/// <summary>
/// 处理部队组合面板组时
/// </summary>
public class HandleTroopBuffPanel : MonoBehaviour {

    public UnityEngine.Transform sameRaceItemParentTr;

    public UnityEngine.Transform sameHomeItemParentTr;

    public UnityEngine.Transform relationItemParentTr;

    public GameObject sameRaceEmptyItemObj;

    public GameObject sameHomeEmptyItemObj;

    public GameObject relationEmptyItemObj;

    public Text raceTitleTxt;

    public Text homeTitleTxt;

    public Text relationTitleTxt;

    private GameObject itemPrefab;

    public GeneralUIAnimator openAni;

    public GeneralUIAnimator closeAni;
    
    void Awake () {
        // The row prefab is loaded once here and CreateItems clones it for every row, so Show
        // depends on Awake having run first.
        itemPrefab = GameUtils.LoadResource<GameObject>("UI/Item/zuozhanzhongxin/troop_buff_item.prefab");
        sameRaceEmptyItemObj.GetComponent<Text>().text = TextData.GetText(201206);
        sameHomeEmptyItemObj.GetComponent<Text>().text = TextData.GetText(201205);
        relationEmptyItemObj.GetComponent<Text>().text = TextData.GetText(201207);
        raceTitleTxt.text = TextData.GetText(201202);
        homeTitleTxt.text = TextData.GetText(201201);
        relationTitleTxt.text = TextData.GetText(201203);
        // Deactivation waits until the close animation finishes, which is why Hide does nothing
        // but play it.
        closeAni.onComplected = () => {
            gameObject.SetActive(false);
        };
    }

    public void Show(List<ResHeroCombine> sameRaceList, List<ResHeroCombine> sameHomeList, List<ResHeroCombine> relationList) {
        gameObject.SetActive(true);
        //移除目前面板中所有的条目
        HideEmptyItem(sameRaceEmptyItemObj);
        HideEmptyItem(sameHomeEmptyItemObj);
        HideEmptyItem(relationEmptyItemObj);
        GameUtils.RemoveChildren(sameRaceItemParentTr);
        GameUtils.RemoveChildren(sameHomeItemParentTr);
        GameUtils.RemoveChildren(relationItemParentTr);

        if(sameRaceList != null && sameRaceList.Count > 0) {
            CreateItems(sameRaceList, sameRaceItemParentTr);
        } else {
            DisplayEmptyItem(sameRaceEmptyItemObj, sameRaceItemParentTr);
        }
        if (sameHomeList != null && sameHomeList.Count > 0) {
            CreateItems(sameHomeList, sameHomeItemParentTr);
        } else {
            DisplayEmptyItem(sameHomeEmptyItemObj, sameHomeItemParentTr);
        }
        if(relationList != null && relationList.Count > 0) {
            CreateItems(relationList, relationItemParentTr);
        } else {
            DisplayEmptyItem(relationEmptyItemObj, relationItemParentTr);
        }
        openAni.Play();
    }
    /// <summary>
    /// Displays the empty item.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="parent">Parent.</param>
    private void DisplayEmptyItem(GameObject obj, Transform parent) {
        obj.SetActive(true);
        // SetParent keeps the world position by default, so the local position, scale and rotation
        // are reset afterwards to sit the placeholder at the container's origin.
        obj.transform.SetParent(parent);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;
    }
    /// <summary>
    /// Hides the empty item.
    /// </summary>
    /// <param name="obj">Object.</param>
    private void HideEmptyItem(GameObject obj) {
        // Parking the placeholder under the panel itself keeps it out of the item containers while
        // they are emptied and refilled.
        obj.transform.SetParent(this.transform);
        obj.SetActive(false);
    }

    private void CreateItems(List<ResHeroCombine> list, Transform parentTr) {
        // Rows are added in list order, one per combination, each showing its Describe text and a
        // percentage.
        for(int i = 0; i < list.Count; i++) {
            ResHeroCombine combine = list[i];
            GameObject item = GameUtils.InstantiateGameObject(itemPrefab, parentTr);
            item.transform.FindChild("title").GetComponent<Text>().text = combine.Describe;
            // The shown value is (1000 + Properties) / 10 as a float: Properties 250 gives 1250 /
            // 10 = 125, shown as "125%", and Properties 0 shows "100%".
            item.transform.FindChild("prop").GetComponent<Text>().text = (1000 + combine.Properties) / 10f + "%"; 
        }
    }

    public void Hide() {
        closeAni.Play();
    }
}
