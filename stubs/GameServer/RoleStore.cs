// Stand-in for the game server (not the server): every role it knows, in memory, by uid and by the
// SDK's open id. Lives as long as the process; the game and world-map ports share one store.
using System.Collections.Generic;

public class RoleStore
{
    private readonly Dictionary<uint, RoleState> m_byUid = new Dictionary<uint, RoleState>();
    private readonly Dictionary<string, uint> m_uidByOpenID = new Dictionary<string, uint>();
    private uint m_lastUid = 200000;

    /// <summary>Every role, in no set order.</summary>
    public IEnumerable<RoleState> All
    {
        get { return m_byUid.Values; }
    }

    public RoleState Find(uint uid)
    {
        RoleState role;
        m_byUid.TryGetValue(uid, out role);
        return role;
    }

    /// <summary>The uid bound to an open id, or 0 for an open id that has no role yet.</summary>
    public uint FindUid(string openID)
    {
        uint uid;
        m_uidByOpenID.TryGetValue(openID, out uid);
        return uid;
    }

    /// <summary>A uid no role has, above 200000, clear of the debug uids the login window makes (100000 + n).</summary>
    public uint NewUid()
    {
        do
        {
            m_lastUid++;
        }
        while (m_byUid.ContainsKey(m_lastUid));
        return m_lastUid;
    }

    public RoleState Create(uint uid, string name, string openID)
    {
        RoleState role = new RoleState(uid, name);
        m_byUid.Add(uid, role);
        if (!string.IsNullOrEmpty(openID))
        {
            m_uidByOpenID[openID] = uid;
        }
        return role;
    }
}
