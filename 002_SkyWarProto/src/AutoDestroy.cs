/*
 * Destroys its own GameObject DelayTime seconds after Start through a coroutine, or at once when
 * DelayTime is negative; OnDestroy stops the pending coroutine.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroy : MonoBehaviour {
    public float DelayTime = 3.0f;
    void Start()
    {
        StartCoroutine(DelayToDestroy());
    }
    IEnumerator DelayToDestroy()//延时销毁
    {
        if (DelayTime < 0)
        {
            Destroy(gameObject);
            yield break;
        }
        yield return new WaitForSeconds(DelayTime);
        Destroy(gameObject);
    }
    void OnDestroy()
    {
        StopAllCoroutines();
    }
}
