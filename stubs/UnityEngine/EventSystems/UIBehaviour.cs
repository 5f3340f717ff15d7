// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour (base of the UI components): not the engine.
namespace UnityEngine.EventSystems
{
    /// <summary>Unity's messages as protected virtuals, so UI components and game subclasses override them.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }

        public virtual bool IsActive() { return enabled && gameObject.activeInHierarchy; }
    }
}
