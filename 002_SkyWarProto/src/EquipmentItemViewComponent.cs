/*
 * Shows one equipment entry in a scrolling list. Awake caches the child widgets and wires up the
 * cell and help buttons, and Render fills them from an EquipmentInfo whenever the scroller hands
 * the cell new data. Unlocked equipment gets the full detail panel: name and level tinted by
 * quality, up to four crafting materials with their needed counts, make-experience progress, stock
 * count and a quality background. Locked equipment is blacked out and shows the locked overlay
 * instead. The icon arrives through an asynchronous load owned by the cell, which OnRecycled
 * cancels, and clicks are reported through the two public handlers with the last rendered
 * EquipmentInfo.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

public class EquipmentItemViewComponent : EnhancedScrollerCellView {

	/// <summary>
	/// Called from OnClick with the rendered EquipmentInfo; when null, a click only plays the sound
	/// and clears the frame.
	/// </summary>
	public Action<EquipmentInfo> onSelectEquipmentHandler;

	public Action<EquipmentInfo> onClickEquipmentHelpHandler;

	/// <summary>
	/// Set by Render; OnClickHelp, OnClick and GetResEquipment all read whatever Render last
	/// assigned.
	/// </summary>
	private EquipmentInfo equipmentInfo;

	private Text nameTxt;

	private Image icon;

	private Image iconGlow;

	private Transform qualityParentTr;

	private Text numberInStoreTxt;

	private ProgressBar progressBar;

	private Text progressLabel;

	private Text qualityDesTxt;

	/// <summary>
	/// Four slots, built in Awake only when a detail/res child exists; SetMaterial indexes all
	/// three arrays by the same slot index 0–3.
	/// </summary>
	private GameObject[] materialGameObjects;

	private Image[] materialIcons;

	private Text[] materialCounts;

	/// <summary>
	/// Parallel lists rebuilt on each unlocked Render, where entry i of resourceIds pairs with
	/// entry i of resourceCounts.
	/// </summary>
	private List<int> resourceIds;

	private List<int> resourceCounts;
	
	// for equipment upgrade
	private Text levelLabel;

	private GameObject lockedObj;

	private Image qualityBgImg;

	private GameObject frame;

	private GameObject detailObj;

	private Image bgImg;

	private GameObject levelTip;

	/// <summary>
	/// Resolves every child once, so Render and SetMaterial need no lookups; the paths are relative
	/// to this cell and must exist in its prefab.
	/// </summary>
	void Awake() {
		var tr = transform;

		detailObj = transform.FindChild("detail").gameObject;
		bgImg = tr.GetComponentFromChild<Image>("bg");
		nameTxt = tr.GetComponentFromChild<Text>("info/name");
		levelLabel = tr.GetComponentFromChild<Text>("lv");
		qualityDesTxt = tr.GetComponentFromChild<Text>("detail/exp/des");
		icon = tr.GetComponentFromChild<Image>("ico");
		iconGlow = tr.GetComponentFromChild<Image>("ico_glow");

		qualityParentTr = tr.FindChild("quality");
		numberInStoreTxt = tr.GetComponentFromChild<Text>("detail/inventory/label");
		progressBar = tr.GetComponentFromChild<ProgressBar>("detail/exp/progressBar");
		progressLabel = tr.GetComponentFromChild<Text>("detail/exp/label");
		levelTip = tr.Find("detail/level").gameObject;
		
		Transform materials = tr.FindChild("detail/res");
		if (materials != null) {
			materialGameObjects = new GameObject[] {
				materials.FindChild("resource1").gameObject,
				materials.FindChild("resource2").gameObject,
				materials.FindChild("resource3").gameObject,
				materials.FindChild("resource4").gameObject
			};
			materialIcons = new Image[] {
				materials.GetComponentFromChild<Image>("resource1/icon"),
				materials.GetComponentFromChild<Image>("resource2/icon"),
				materials.GetComponentFromChild<Image>("resource3/icon"),
				materials.GetComponentFromChild<Image>("resource4/icon")
			};
			materialCounts = new Text[] {
				materials.GetComponentFromChild<Text>("resource1/Text"),
				materials.GetComponentFromChild<Text>("resource2/Text"),
				materials.GetComponentFromChild<Text>("resource3/Text"),
				materials.GetComponentFromChild<Text>("resource4/Text")
			};
		}

		lockedObj = tr.FindChild("locked").gameObject;
		qualityBgImg = tr.GetComponentFromChild<Image>("detail/quality_bg");
		frame = transform.Find("biankuang").gameObject;

		GetComponent<Button>().onClick.AddListener(OnClick);

		Button btn = tr.GetComponentFromChild<Button>("detail/help");
		btn.onClick.AddListener(OnClickHelp);
	}

	void OnClickHelp() {
		if (onClickEquipmentHelpHandler != null) {
			onClickEquipmentHelpHandler(equipmentInfo);
		}
	}

	private static string QUALITY_PREFAB_PATH_REF = "UI/FX/pfb/";

	private static Dictionary<int, string> QUALITY_PREFAB_PATH_DICT;

	public void Render(EquipmentInfo equip, HandleEquipmentFactoryWindow.OpenParams openParams) {
		equipmentInfo = equip;

		var resEquip = equipmentInfo.Equip;
		string iconPath = GameUtils.GetEquipmentIconPath(resEquip);

		// set Icon
		icon.gameObject.SetActive(false);
		iconGlow.gameObject.SetActive(false);

		// The cell is passed as load owner so OnRecycled can cancel the load. The callback copies
		// the sprite from the loaded prefab's Image, and the glow is shown only for unlocked
		// equipment.
		TCoreSystem<FastLoader>.Instance.LoadAsync(iconPath, this, delegate(bool succ, UnityEngine.Object res) {
			var g = res as GameObject;
			var childImage = g.GetComponent<Image>();
			if (childImage != null) {
				icon.gameObject.SetActive(true);
				icon.sprite = childImage.sprite;

				iconGlow.gameObject.SetActive(equip.IsUnlocked);
				iconGlow.sprite = childImage.sprite;
			}
		});

		// The frame is highlighted only for the equipment the window was opened to jump to.
		if (openParams != null && openParams.JumpToEquipId == equip.Equip.ID) {
			SetFrame(true);
		} else {
			SetFrame(false);
		}

		if (equip.IsUnlocked) {
			detailObj.SetActive(true);
			lockedObj.SetActive(false);

			icon.color = Color.white;
			bgImg.color = Color.white;
			nameTxt.text = resEquip.name.AddQualityColor(resEquip.qualityID);

			// display material
			resourceIds = new List<int>();
			resourceCounts =  new List<int>();
			if (resEquip.material1Num > 0) {
				resourceIds.Add(resEquip.materialID1);
				resourceCounts.Add(resEquip.material1Num);
			}
			if (resEquip.materialID2 > 0) {
				resourceIds.Add(resEquip.materialID2);
				resourceCounts.Add(resEquip.material2Num);
			}
			if (resEquip.materialID3 > 0) {
				resourceIds.Add(resEquip.materialID3);
				resourceCounts.Add(resEquip.material3Num);
			}
			if (resEquip.materialID4 > 0) {
				resourceIds.Add(resEquip.materialID4);
				resourceCounts.Add(resEquip.material4Num);
			}
			// All four slots are refreshed each time; unused slots pass a zero count, which makes
			// SetMaterial hide them.
			for (int index = 0; index < 4; index++) {
				if (index < resourceIds.Count) {
					SetMaterial(index, resourceIds[index], resourceCounts[index]);
				} else {
					SetMaterial(index, 0, 0);
				}
			}

			// The level tip appears only when a hero level is given (above zero) and is lower than
			// the equipment's level, e.g. hero 10 with equipment level 12.
			if (openParams != null && openParams.HeroLevel > 0 && openParams.HeroLevel < resEquip.level) {
				levelTip.SetActive(true);
			} else {
				levelTip.SetActive(false);
			}

			levelLabel.text = GameUtils.FormatLevel(resEquip.level).AddQualityColor(resEquip.qualityID);

			int curUpgradeExp = TCoreSystem<EquipmentUpgradeMgr>.Instance.GetCurrentMakeExp(resEquip);
			int expNeededForNextUpgrade = resEquip.expWhenQualityUpgrade;
			// The float casts avoid integer division, so 30 of 120 experience gives 0.25 rather
			// than 0.
			float percent = (float)curUpgradeExp / (float)expNeededForNextUpgrade;
			Debug.Log ("percent: " + percent);
			progressBar.Value = percent;
			progressLabel.text = EZFunTools.LinkStr(curUpgradeExp, "/", expNeededForNextUpgrade);

			int n = TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(resEquip);
			numberInStoreTxt.text = n.ToString();

			// set quality bg, icon glow
			int colorIndex = resEquip.GetQualityColorIndex();
			string path = "quality_bg_condidates/quality_bg_" + colorIndex;
			var qualitBg = transform.GetComponentFromChild<Image>(path);
			qualityBgImg.sprite = qualitBg.sprite;
			qualityDesTxt.text = resEquip.GetQualityText();
			Color col = resEquip.GetQualityColor();
			iconGlow.color = col;
			var outline = iconGlow.GetComponent<Outline>();
			outline.effectColor = col;
		} else {
			nameTxt.text = resEquip.name;
			levelLabel.text = GameUtils.FormatLevel(resEquip.level);
			icon.color = Color.black;
			bgImg.color = Color.black;
			iconGlow.gameObject.SetActive(false);
			detailObj.SetActive(false);
			lockedObj.SetActive(true);
		}
	}	
	
	/// <summary>
	/// Maps quality IDs 2–9 to prefab paths, two IDs per name, e.g. 4 and 5 both give
	/// UI/FX/pfb/fx_pingji_da_lan.prefab; any other ID returns null. The static dictionary is built
	/// on the first call and shared by all cells.
	/// </summary>
	private string GetQualitPrefabPath(int qualityID) {
		if (QUALITY_PREFAB_PATH_DICT == null) {
			var dict = new Dictionary<int, string>();
			dict.Add(2, "fx_pingji_da_lv");
			dict.Add(3, "fx_pingji_da_lv");
			dict.Add(4, "fx_pingji_da_lan");
			dict.Add(5, "fx_pingji_da_lan");
			dict.Add(6, "fx_pingji_da_zi");
			dict.Add(7, "fx_pingji_da_zi");
			dict.Add(8, "fx_pingji_da_cheng");
			dict.Add(9, "fx_pingji_da_cheng");
			QUALITY_PREFAB_PATH_DICT = dict;
		}
		string prefabName = null;
		QUALITY_PREFAB_PATH_DICT.TryGetValue(qualityID, out prefabName);

		if (prefabName == null) {
			return null;
		}
		return QUALITY_PREFAB_PATH_REF + prefabName + ".prefab";
	}

	/// <summary>
	/// Sets the material.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="materialCount">Material count.</param>
	private void SetMaterial(int index, int materialID, int materialCount) {
		// A zero count hides the slot and skips the table lookup, so unused slots never look up
		// material ID 0.
		if (materialCount == 0) {
			materialGameObjects[index].SetActive(false);
			return;
		} else {
			materialGameObjects[index].SetActive(true);
		}
		// The material's row in the ResItemList table supplies its icon name, which is loaded from
		// the ResourceItem sprite folder.
		var matertial = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(materialID) as ResItem;
		Sprite sprite = LoadSprite(matertial.icon);
		materialIcons[index].sprite = sprite;
		int n = TCoreSystem<BagSys>.Instance.GetItemNumByID(materialID);
		string s;
		// When the bag holds fewer than needed, the count goes through text template 100081. For
		// example, needing 5 with 3 owned uses the template, while owning 5 or more shows a plain
		// 5.
		if (n < materialCount) {
			s = TextData.GetText(100081, materialCount.ToString());
		} else {
			s = materialCount.ToString();
		}
		materialCounts[index].text = s;
	}

	private Sprite LoadSprite(string spriteName) {
		return GameUtils.LoadUISprite("ResourceItem/" + spriteName);		
	}

	public ResEquipment GetResEquipment() {
		return equipmentInfo.Equip;
	}

	//cell被点击时
	public void OnClick() {
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
		// A click clears the jump highlight set by Render before notifying the selection handler.
		if (frame.activeSelf) {
			frame.SetActive(false);
		}
		if (onSelectEquipmentHandler != null) {
			onSelectEquipmentHandler(equipmentInfo);
		}
	}

	public void SetFrame(bool flag) {
		frame.SetActive(flag);
	}

	/// <summary>
	/// Runs when the scroller recycles the cell; cancelling the loads this cell owns stops a late
	/// icon callback from writing into a cell that now shows other data.
	/// </summary>
	public override void OnRecycled ()
	{
		base.OnRecycled ();
		TCoreSystem<FastLoader>.Instance.CancelLoad(this);
	}
}
