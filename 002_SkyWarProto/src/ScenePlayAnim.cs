/*
 * Plays the state named animName on layer 0 of the attached Animator, starting at normalized time
 * startPlayTime, once in Start and only if an Animator is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScenePlayAnim : MonoBehaviour
{
    public float startPlayTime;  
    public string animName = "play";
 
    void Start()
    {
        Animator anim = this.GetComponent<Animator>();
        if (anim != null)
        {
            anim.Play (animName, 0, startPlayTime);
        }
    }
}
