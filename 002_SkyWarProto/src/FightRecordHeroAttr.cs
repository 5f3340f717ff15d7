/// <summary>
/// Pairs a battle hero uid with the HP currently tracked for it in the fight record.
/// </summary>
public class FightRecordHeroAttr
{
    public int m_uid;
    public int m_cur_hp;
    public FightRecordHeroAttr(int uid, int attr)
    {
        m_uid = uid;
        m_cur_hp = attr;
    }
}
