/*
 * A window skeleton whose lifecycle overrides only call the base, except that opening runs
 * InitData on the parameters and then InitWindowdetail. Clicks are dispatched by the sender's
 * object name, and only an object named "btn_close" closes the window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using zenrelin;

public class TemplateWindow : BaseWindow
{	
	#region Functions
	protected override void OnAwake()
	{
		base.OnAwake();
	}

	protected override void OnStart()
	{
		base.OnStart();
	}

	public override void OnOpenWindow(params object[] theParams)
	{
		base.OnOpenWindow(theParams);
		InitData( theParams );
		InitWindowdetail();
	}

	public override void OnCloseWindow()
	{
		base.OnCloseWindow();
	}

	public override void RefreshWindow(params object[] theParams)
	{
		base.RefreshWindow(theParams);
	}

	public override void OnCreateWindow()
	{
		base.OnCreateWindow();
	}

	public override void OnDestroyWindow()
	{
		base.OnDestroyWindow();
	}

	private void InitWindowdetail()
	{
		
	}

	private void InitData( params object[] theParams )
	{
		if ( theParams.Length > 0 )
		{
			
		}
	}

	#endregion

	public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
	{
		string name = sender.name;
		switch(name)
		{
		case "btn_close":
			OnClickClose();
			break;
		default:
			break;
		}
	}
	public override void OnClickClose()
	{
		UISys.Instance.CloseWindow(this);
	}
}
