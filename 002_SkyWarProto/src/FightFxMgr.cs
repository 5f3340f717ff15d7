/*
 * Supplies combat effect instances: a lazily found or created "FightFx" scene object serves as
 * their parent, and GetFx loads a named prefab from the skill effect folder under it and returns
 * its component of type T, or null.
 */
using UnityEngine;


[RegisterSystemAttribute(typeof(FightFxMgr))]
public class FightFxMgr : TCoreSystem<FightFxMgr>, IInitializeable
{

    Transform _m_root;
    public Transform m_root
    {
        get
        {
            if(_m_root == null)
            {
                GameObject fight_fx = GameObject.Find("FightFx");

                if (fight_fx == null)
                {
                    fight_fx = new GameObject("FightFx");
                }

                _m_root = fight_fx.transform;
                return _m_root;
            }
            return _m_root;
        }
    }

    /// <summary>
    /// No setup is needed here; the root is made on first access to m_root.
    /// </summary>
    public void Initialize()
    {

    }

    public void UnInitialize()
    {

    }

    public T GetFx<T>(string fx_name) where T : MonoBehaviour
    {
        GameObject fx_root = GameUtils.InstantiateGameObject("Prefab/Player/SkillFx/" + fx_name + ".prefab", m_root);

        if (fx_root != null)
        {
            T t = fx_root.GetComponent<T>();

            return t;
        }
        return default(T);
    }
}
