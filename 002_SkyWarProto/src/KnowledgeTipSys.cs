/*
 * Picks random loading-screen texts from the loading-text table and avoids the indices chosen in
 * the last two picks. The table list is loaded lazily on first use, and UnInitialize drops it so
 * the next access reloads it. Initialize must run first to create the history list that
 * GetRandomText reads and updates.
 */
using System;

[RegisterSystem(typeof(KnowledgeTipSys))]
public class KnowledgeTipSys : TCoreSystem<KnowledgeTipSys>, IInitializeable
{
    /// <summary>
    /// 历史记录长度，该数量的历史记录范围内，都不会出现重复的文本
    /// </summary>
    private const int HISTORY_LEN = 2;

    private System.Collections.Generic.List<zenrelin.ResLoadingText> _list;

    private System.Collections.Generic.List<zenrelin.ResLoadingText> m_list
    {
        get
        {
            // A missing table, or one that is not this list type, logs an error and returns null,
            // and the next access tries again.
            if (_list == null)
            {
                _list = TCoreSystem<TableLoader>.Instance.GetTableList<zenrelin.ResLoadingTextList>() as System.Collections.Generic.List<zenrelin.ResLoadingText>;
                if (_list == null)
                {
                    UnityEngine.Debug.LogError("no loading text list found");
                }
            }
            return _list;
        }
        set
        {
            _list = value;
        }
    }

    /// <summary>
    /// 读取历史
    /// </summary>
    private System.Collections.Generic.List<int> m_history;

    public void Initialize()
    {
        m_history = new System.Collections.Generic.List<int>(8);
    }

    public void UnInitialize()
    {
        m_list = null;
    }

    /// <summary>
    /// 获取随机文本
    /// </summary>
    public string GetRandomText()
    {
        if (m_list == null || m_list.Count == 0)
        {
            return string.Empty;
        }
        // With two or fewer texts the history could rule out every index and the pick loop would
        // never end, so it is cleared on each call; with 2 texts, either one may repeat.
        if (m_list.Count <= HISTORY_LEN)
        {
            m_history.Clear();
        }
        bool valid = false;
        int index = 0;
        while (!valid)
        {
            index = UnityEngine.Random.Range(0, m_list.Count);
            // 检测历史记录
            if (m_history.Contains(index))
                continue;
            valid = true;
            m_history.Add(index);
            // Keeps only the last HISTORY_LEN picks: with 3 texts and history [0, 2], only 1 can
            // be drawn, and the history becomes [2, 1].
            if (m_history.Count > HISTORY_LEN)
            {
                m_history.RemoveAt(0);
            }
        }

        zenrelin.ResLoadingText t = m_list[index];
        return t.describe;
    }
}
