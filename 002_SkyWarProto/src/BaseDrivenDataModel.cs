/*
 * Base for data objects kept in sync by server updates. Each incoming int, uint or string property
 * is stored by key in an ActorAttribute set, and subclasses turn that set into fields in
 * InitFromAttributes. Objects are pooled, so ResetState clears the set for reuse.
 */
using UnityEngine;

public abstract class BaseDrivenDataModel : GenericPool.IPoolable, IServerDrivenDataModel
{
    public int Id { get; set; }

    protected ActorAttribute m_attributes = new ActorAttribute();
    public ActorAttribute Attributes
    {
        get
        {
            return m_attributes;
        }
    }

    public virtual void OnUpdateInt(int key, int val)
    {
        m_attributes.SetIntAttribute(key, val, true);
    }

    public virtual void OnUpdateUint(int key, uint val)
    {
        m_attributes.SetUintAttribute(key, val, true);
    }

    public virtual void OnUpdateString(int key, string val)
    {
        m_attributes.SetStringAttribute(key, val, true);
    }

    public virtual void OnPropertyUpdated()
    {

    }

    public virtual void OnAdd()
    {

    }

    public virtual void OnRemove()
    {

    }

    /// <summary>
    /// Returning false keeps a newly created object out of its manager.
    /// </summary>
    public virtual bool IsValid()
    {
        return true;
    }

    public virtual void ResetState()
    {
        m_attributes.Clear();
    }

    public abstract void InitFromAttributes();
}
