/// <summary>
/// Controls the Arena01 scene: after loading it sets up the HUD on HudPanel with the UI camera and
/// enters FightingState; on unload it leaves that state, then tears down the HUD.
/// </summary>
public class FightSceneController : SceneController
{
    public FightSceneController()
    {

    }

    public override string SceneName
    {
        get
        {
            return "Arena01";
        }
    }

    public override void OnSceneLoaded()
    {
        base.OnSceneLoaded();
        TCoreSystem<HudDisplaySys>.Instance.Init(TCoreSystem<UISys>.Instance.UICamera, UnityEngine.GameObject.Find("HudPanel"));
        FightingState.Instance.Enter();
    }

    public override void OnUnloadScene()
    {
        base.OnUnloadScene();
        FightingState.Instance.Leave();
        TCoreSystem<HudDisplaySys>.Instance.UnInit();
    }

}
