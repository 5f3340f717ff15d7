/// <summary>
/// Returns false for every scene pair, so this tip window never asks to be closed by a scene
/// transition.
/// </summary>
public class HandleTapTipWindow : BaseWindow,INeedCloseWhenSceneTransition
{

    public bool IsNeedCloseWhenSceneTransition(string fromScene, string toScene)
    {
        return false;
    }

}
