/*
 * Identifies the scene this controller manages as "Story1" via SceneName.
 */
using UnityEngine;

public class StorySceneController : SceneController
{
    public override string SceneName
    {
        get
        {
            return "Story1";
        }
    }
}
