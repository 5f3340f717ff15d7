/*
 * Wraps one Hero reference behind a plain read-write property.
 */
using UnityEngine;


public class PHero
{
    private Hero _data;
    public Hero data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;
        }
    }
}
