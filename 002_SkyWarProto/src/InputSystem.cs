/*
 * Polls Unity touch input each frame unless m_BlockInput is set. It records the finger id of the
 * first touch that begins that frame. A new touch gesture is started only when no gesture is
 * active and the pointer for that finger is not over a UI element, and its start position is saved
 * then. The gesture state resets once all fingers lift.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[RegisterSystem(typeof(InputSystem))]
public class InputSystem : TCoreSystem<InputSystem>, IInitializeable, IUpdateable
{
	/// <summary>
	/// When true, Update returns at once and no touch state changes, including the reset on
	/// release.
	/// </summary>
	public bool m_BlockInput;

    public InputSystem()
		:base()
	{
		
	}

	public void Initialize()
	{
	}

	public void UnInitialize()
	{
	}
	    

	private int currentTouchID = -1;
	private bool m_startTouch;

	private int m_curFinger;
	private Vector2 m_startTouchPos = Vector2.zero;

    public void Update()
    {
		if (m_BlockInput)
		{
			return;	
		}
		
		bool newTouch = false;

		bool isTouching = false;
		isTouching = Input.touchCount > 0;
		if (Input.touchCount > 0)
		{
			//find new touch
			for (var i = 0; i < Input.touchCount; ++i)
			{
				var touch = Input.touches[i];
				if (touch.phase == TouchPhase.Began)
				{
					newTouch = true;
					break;
				}
			}
		}

		//calc current id, handle map case
		CalcFingerID();
		if (isTouching && !IsPointerOverUIObject())
		{
			// Only the first qualifying began touch starts a gesture; further fingers are ignored
			// until every touch has ended.
			if (newTouch && !m_startTouch)
			{
				m_startTouch = true;
				m_startTouchPos = GetCurPos();
			}
		}
		if (!isTouching)
		{
			m_startTouch = false;
		}
	}

	private int CalcFingerID()
	{
		int cid = -1;
		if (Input.touchCount > 0)
		{
			for (var i = 0; i < Input.touchCount; ++i)
			{
				var touch = Input.touches[i];
				int id = touch.fingerId;

				if (touch.phase == TouchPhase.Began)
				{
					cid = id;
					m_curFinger = cid;
					break;
				}
			}
		}
		return cid;
	}

	public int GetCurFingerID()
	{
		return m_curFinger;
	}

	public bool IsPointerOverUIObject()
	{
		bool r = false;
		// Uses the stored finger id, so the result refers to the most recently begun touch, not
		// necessarily the only one on screen.
		r = EventSystem.current.IsPointerOverGameObject(m_curFinger);
		return r;
	}

	Vector2 GetCurPos()
	{
		Vector2 r = Vector2.zero;

		for (var i = 0; i < Input.touchCount; ++i)
		{
			var touch = Input.GetTouch(i);
			// Returns Vector2.zero if no current touch has the stored finger id.
			if (touch.fingerId == m_curFinger)
			{
				r = touch.position;
			}
		}

		return r;
	}
}
