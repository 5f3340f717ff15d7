/*
 * Identifies the scene this controller manages as "Story2" via SceneName.
 */
using UnityEngine;

public class Story2SceneController : SceneController
{
    public override string SceneName
    {
        get
        {
            return "Story2";
        }
    }

}
