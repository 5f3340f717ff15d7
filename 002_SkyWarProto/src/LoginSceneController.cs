/*
 * When the Login scene finishes loading, runs the base setup and then opens the login UI window on
 * the foreground layer.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
public class LoginSceneController : SceneController {
    public override string SceneName { get { return "Login"; } }

    public override void OnSceneLoaded () {
        base.OnSceneLoaded ();
        TCoreSystem<UISys>.Instance.OpenWindow ("login_ui_window", UILayer.Forground);
    }

    public override void OnUnloadScene () {
        base.OnUnloadScene ();
    }
}
