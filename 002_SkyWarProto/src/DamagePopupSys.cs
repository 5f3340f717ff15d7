/*
 * Listens for DamagePopup events and places a popup over the event's world bind point on a
 * background panel that is opened lazily. Popups are pooled as children of that panel: an inactive
 * one is reactivated, otherwise a prefab is instantiated and parented there.
 */
using UnityEngine;

[RegisterSystemAttribute(typeof(DamagePopupSys))]
public class DamagePopupSys : TCoreSystem<DamagePopupSys>, IInitializeable
{
	private Transform _m_root;

	public void Initialize()
	{
		TCoreSystem<EventSys>.Instance.AddListener<DamagePopup>(PopupDamage);
	}

	public void UnInitialize()
	{
		TCoreSystem<EventSys>.Instance.RemoveListener<DamagePopup>(PopupDamage);
	}

	private Transform m_root
	{
		get
		{

			// The panel window opens on first access, so the first popup event also creates it.
			if (_m_root == null)
			{
				var newWindow = TCoreSystem<UISys>.Instance.OpenWindow("zhandou/DamagePopupPanel", UILayer.Background);
				_m_root = newWindow.transform;
			}
			return _m_root;
		}
	}

	private void PopupDamage(DamagePopup evt)
	{
		var item = GetItem();
		var compo = item.GetComponent<DamagePopupComponent>();
		compo.ActivePopup(evt);
		// The world position goes to screen space through the main camera, then into the panel's
		// local space through the UI camera.
		var screenPos = Camera.main.WorldToScreenPoint(evt.bind_point.position);
		Vector2 localPos;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(m_root as RectTransform, screenPos, TCoreSystem<UISys>.Instance.UICamera, out localPos);
		item.localPosition = localPos;
	}

	private Transform GetItem()
	{
		// An inactive popup under the panel is reused; a new one is instantiated only when none is free.
		foreach (Transform child in m_root)
		{
			if (!child.gameObject.activeSelf && child.GetComponent<DamagePopupComponent>() != null)
			{
				child.gameObject.SetActive(true);
				return child;
			}
		}
		var obj = GameUtils.InstantiateGameObject("UI/Item/hero/battle/battle_text.prefab", null);

		UIUtility.SetParent(m_root, obj.transform);
		return obj.transform;
	}
}
