// Stand-in for the DOTween asset (DG.Tweening.Core.DOTweenComponent): the hidden runner that advances tweens each frame. Not DOTween itself.
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
