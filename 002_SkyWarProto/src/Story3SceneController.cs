/*
 * Identifies the scene this controller manages as "Story3" via SceneName.
 */
using UnityEngine;

public class Story3SceneController : SceneController
{
    public override string SceneName
    {
        get
        {
            return "Story3";
        }
    }

}
