/*
 * Holds a city's id, world position and two optional countdowns; a non-null protection countdown
 * is what makes IsInProtection true. The move countdown setter moves the completion handler from
 * the old countdown to the new one, and that handler clears the field when the countdown
 * completes. Reset unregisters both countdowns from CountdownSys and nulls them.
 */
using UnityEngine;
using System;

public class CityInfo
{
	public CountDown ProtectionCoverCountDown;

	private CountDown m_moveCityCD;
	public CountDown MoveCityCountDown
	{
		get
		{
			return m_moveCityCD;
		}
		set
		{
			if(m_moveCityCD != null)
			{
				m_moveCityCD.onComplete -= OnCDCOmpleted;
			}
			m_moveCityCD = value;
			if(m_moveCityCD != null)
			{
				m_moveCityCD.onComplete += OnCDCOmpleted;
			}
		}
	}

	private void OnCDCOmpleted(System.Object context)
	{
		m_moveCityCD = null;
	}

	public IntVector2 WorldPosition;
	public int Id;

	public void Reset()
	{
		if (ProtectionCoverCountDown != null)
		{
			TCoreSystem<CountdownSys>.Instance.UnRegister(ProtectionCoverCountDown);
			ProtectionCoverCountDown = null;
		}
		if(MoveCityCountDown != null)
		{
			TCoreSystem<CountdownSys>.Instance.UnRegister(MoveCityCountDown);
			// Assigning through the property also detaches OnCDCOmpleted from the old countdown.
			MoveCityCountDown = null;
		}
	}

	public bool IsInProtection
	{
		get { return ProtectionCoverCountDown != null; }
	}
}
