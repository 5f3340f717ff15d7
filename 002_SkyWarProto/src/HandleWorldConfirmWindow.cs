/// <summary>
/// A confirm dialog that reports the same "WorldPopUp" unique-window key as the city popup.
/// </summary>
public class HandleWorldConfirmWindow : HandleConfirmWindow, IUniqueWindow
{
	//唯一弹出窗口
	public string GetUniqueWindowKey(){
		return "WorldPopUp";
	}
}
