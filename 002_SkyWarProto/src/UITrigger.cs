/*
 * Routes Unity EventSystem callbacks on this object to the nearest BaseUI found on it or its
 * ancestors, passing the event, this GameObject and a configured data value. Each handler looks up
 * the Entry whose eventID matches the event type; when no BaseUI can be found or no Entry matches,
 * the event is dropped. The BaseUI is searched for lazily on the first event and kept in m_BaseUI
 * afterwards, so a value assigned beforehand skips the search. Each Entry stores one data value
 * whose kind is chosen by m_type.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

	/// <summary>
	///    UI事件通知器
	/// </summary>
	[AddComponentMenu("EZFun/UI Trigger")]
	public class UITrigger : MonoBehaviour,IPointerUpHandler, IDragHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IEndDragHandler,
		IPointerClickHandler, IInitializePotentialDragHandler, IDropHandler, IScrollHandler, IUpdateSelectedHandler, ISelectHandler, IDeselectHandler, IMoveHandler, ISubmitHandler, ICancelHandler
	{
		// 可赋值的类型
		public enum EZFunDataType
		{
			EZFunInt,           //Int类型
			EZFunDouble,        //Double类型
			EZFunString,        //String类型
			EZFunGameObject,    //GameObject类型
			EZfunMonoBehavior  //Object类型,目前支持MonoBehavior类型
		};

		/// <summary>
		///    要触发的实体
		/// </summary>
		[Serializable]
		public class Entry
		{
			[SerializeField]
			public EventTriggerType eventID = EventTriggerType.PointerClick;    // 触发类型，指定一个具体的UnityEvent类型

			[SerializeField]
			private string m_strData = string.Empty;                // 字符串类型的数据

			[SerializeField]
			private double m_floatDta = -1;                         // float类型的数据

			[SerializeField]
			private int m_intData = -1;                             // int类型的数据

			[SerializeField]
			private GameObject m_gameData;                          // GameObject类型的数据

			[SerializeField]
			private MonoBehaviour m_monoData;                       // MonoBehaviour类型的数据

			/// <summary>
			/// Selects which of the stored fields Data reads and writes; the other fields keep
			/// their values.
			/// </summary>
			[SerializeField]
			public EZFunDataType m_type;                        // 当前类型.


			/// <summary>
			///   根据当前的类型 获取相应的值
			/// </summary>
			public object Data
			{
				get
				{
					// Returns the field matching m_type, boxed as object; a type value outside the
					// five cases yields string.Empty.
					switch (m_type)
					{
						case EZFunDataType.EZFunInt:
							{
								return m_intData;
							}
						case EZFunDataType.EZFunDouble:
							{
								return m_floatDta;
							}
						case EZFunDataType.EZFunString:
							{
								return m_strData;
							}
						case EZFunDataType.EZFunGameObject:
							{
								return m_gameData;
							}

						case EZFunDataType.EZfunMonoBehavior:
							{
								return m_monoData;
							}
					}
					return string.Empty;
				}
				set
				{
					// Each cast throws InvalidCastException when the value is not of the type
					// m_type names; an int must arrive as a boxed int, not a long or double. A
					// type value outside the cases is ignored.
					switch (m_type)
					{
						case EZFunDataType.EZFunInt:
							{
								m_intData = (int) value;
								break;
							}
						case EZFunDataType.EZFunDouble:
							{
								m_floatDta = (double) value;
								break;
							}
						case EZFunDataType.EZFunString:
							{
								m_strData = (string) value;
								break;
							}
						case EZFunDataType.EZFunGameObject:
							{
								m_gameData = (GameObject) value;
								break;
							}

						case EZFunDataType.EZfunMonoBehavior:
							{
								m_monoData = (MonoBehaviour) value;
								break;
							}
					}
				}
			}

			/// clear当前选中的值
			public void Clear()
			{
				// Resets the double, string, GameObject and MonoBehaviour fields; m_intData and
				// m_type are left as they were.
				m_floatDta = 0;
				m_strData = string.Empty;
				m_gameData = null;
				m_monoData = null;
				// type 不需要重置
			}
		}

		[SerializeField]
		private List<Entry> m_Delegates;

		/// <summary>
		///    get or set
		/// </summary>
		public List<Entry> triggers
		{
			get
			{
				// Creates the list on first read, so the getter never returns null; the setter may
				// still store null, which the next read replaces.
				if (m_Delegates == null)
					m_Delegates = new List<Entry>();
				return m_Delegates;
			}

			// Replacing the list swaps the whole set of entries at once; lookups read it fresh on
			// each event.
			set { m_Delegates = value; }
		}

		/// <summary>
		///    获取当前触发的Entry
		/// </summary>
		/// <param name="id"> 事件类型 </param>
		/// <returns> entry 返回一个实体类的指针 </returns>
		private Entry GetTriggerdEntry(EventTriggerType id)
		{
			// Searches for the BaseUI only while none is cached; without one, every handler
			// receives null and does nothing.
			if (m_BaseUI == null)
				FindParentUI();

			if (m_BaseUI == null)
				return null;

			// Returns the first Entry with the matching eventID, so later entries with the same
			// type are never used.
			for (int i = 0, imax = triggers.Count; i < imax; ++i)
			{
				if (triggers[i].eventID == id)
				{
					return triggers[i];
				}
			}

			return null;
		}

		/// <summary>
		///    查找父节点上的BaseUI
		/// </summary>
		private void FindParentUI()
		{
			var theParent = transform;

			// Starts at this object itself and climbs parent by parent until a BaseUI is found or
			// the root is passed.
			while (m_BaseUI == null && theParent != null)
			{
				m_BaseUI = theParent.GetComponent<BaseUI>();
				theParent = theParent.parent;
			}
		}
		#region 触发函数

		/// <summary>
		/// Like every handler below, forwards to m_BaseUI only when an Entry for this event type
		/// exists, passing that entry's Data as the third argument.
		/// </summary>
		public void OnPointerEnter(PointerEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.PointerEnter);
			if (theEntry != null)
				m_BaseUI.OnPointerEnter(eventData, gameObject, theEntry.Data);
			
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.PointerExit);
			if (theEntry != null)
				m_BaseUI.OnPointerExit(eventData, gameObject, theEntry.Data);
			
		}

		public void OnDrag(PointerEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.Drag);
			if (theEntry != null && m_BaseUI != null)

				m_BaseUI.OnDrag(eventData, gameObject, theEntry.Data);
			
		}

		public void OnDrop(PointerEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.Drop);
			if (theEntry != null)

				m_BaseUI.OnDrop(eventData, gameObject, theEntry.Data);
			
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.PointerDown);
			if (theEntry != null)
				m_BaseUI.OnPointerDown(eventData, gameObject, theEntry.Data);
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			
			Entry theEntry = GetTriggerdEntry(EventTriggerType.PointerUp);
			if (theEntry != null)
				m_BaseUI.OnPointerUp(eventData, gameObject, theEntry.Data);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.PointerClick);
			if (theEntry != null)
				m_BaseUI.OnPointerClick(eventData, gameObject, theEntry.Data);
		}

		public void OnSelect(BaseEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.Select);
			if (theEntry != null)
			{
				m_BaseUI.OnSelect(eventData, gameObject, theEntry.Data);
			}
		}


		public void OnDeselect(BaseEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.Deselect);
			if (theEntry != null)
				m_BaseUI.OnDeselect(eventData, gameObject, theEntry.Data);
		}


		public void OnScroll(PointerEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.Scroll);
			if (theEntry != null)
				m_BaseUI.OnScroll(eventData, gameObject, theEntry.Data);
		}


		public void OnMove(AxisEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.Move);
			if (theEntry != null)
				m_BaseUI.OnMove(eventData, gameObject, theEntry.Data);
		}


		public void OnUpdateSelected(BaseEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.UpdateSelected);
			if (theEntry != null)
				m_BaseUI.OnUpdateSelected(eventData, gameObject, theEntry.Data);
		}


		public void OnInitializePotentialDrag(PointerEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.InitializePotentialDrag);
			if (theEntry != null)
				m_BaseUI.OnInitializePotentialDrag(eventData, gameObject, theEntry.Data);
		}


		public void OnBeginDrag(PointerEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.BeginDrag);
			if (theEntry != null)
				m_BaseUI.OnBeginDrag(eventData, gameObject, theEntry.Data);
		}


		public void OnEndDrag(PointerEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.EndDrag);
			if (theEntry != null)
				m_BaseUI.OnEndDrag(eventData, gameObject, theEntry.Data);
		}


		public void OnSubmit(BaseEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.Submit);
			if (theEntry != null)
				m_BaseUI.OnSubmit(eventData, gameObject, theEntry.Data);
		}


		public void OnCancel(BaseEventData eventData)
		{
			Entry theEntry = GetTriggerdEntry(EventTriggerType.Cancel);
			if (theEntry != null)
				m_BaseUI.OnCancel(eventData, gameObject, theEntry.Data);
		}


		#endregion

		/// <summary>
		/// Target of every forwarded event; public so it can be assigned directly, and filled by
		/// FindParentUI when left null.
		/// </summary>
		public BaseUI m_BaseUI;
	}
