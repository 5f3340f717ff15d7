// Stand-in for Unity's UnityEngine.EventSystems.BaseRaycaster (a component that finds the objects under a pointer): not the engine.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
        static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();

        internal static BaseRaycaster[] All() { return s_Raycasters.ToArray(); }

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        public abstract Camera eventCamera { get; }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_Raycasters.Add(this);
        }

        protected override void OnDisable()
        {
            s_Raycasters.Remove(this);
            base.OnDisable();
        }
    }
}
