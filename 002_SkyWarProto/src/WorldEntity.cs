/*
 * Base for server-driven world actors: the server-data callbacks write incoming values into the
 * actor's attributes, Id reads and writes the serial id, subclasses supply Position, and they may
 * override the update and initialization hooks.
 */
using UnityEngine;

public abstract class WorldEntity : SceneActor, IServerDrivenDataModel
{
    public int Id
    {
        get
        {
            return m_SerialID;
        }
        set
        {
            m_SerialID = value;
        }
    }

    public virtual void OnPropertyUpdated()
    {
    }

    public abstract Vector2 Position
    {
        get;
        set;
    }

    public void OnUpdateInt(int key, int val)
    {
        this.mActorAttribute.SetIntAttribute(key, val, true);
    }

    public void OnUpdateUint(int key, uint val)
    {
        this.mActorAttribute.SetUintAttribute(key, val, true);
    }

    public void OnUpdateString(int key, string val)
    {
        this.mActorAttribute.SetStringAttribute(key, val, true);
    }
    
    public void OnAdd()
    {
    }

    public void OnRemove()
    {
    }

    public virtual void InitFromAttributes()
    {

    }

    public bool IsValid()
    {
        return true;
    }
}
