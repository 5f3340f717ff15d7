/*
 * Holds one row of the fight record list: its type, log index and pixel height, plus the text it
 * shows. The constructor sets the height. Main-info rows take the given size and prepare rows one
 * line height. Attack and round rows build their text at once and grow by one line height per text
 * line. Attack rows run the trigger processor during construction, so rows must be created in
 * battle order for the shared used list and tracked HP to come out right.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightRecordData
{
    public float m_cellsize;
    public SkyWarProto.BattleLogSnapshoot m_total_data;
    public int m_log_index;
    public FightRecordScrollCellType m_cell_type;
    private System.Text.StringBuilder m_text = new System.Text.StringBuilder();
    /// <summary>
    /// Pixel height of one text line; an attack entry of 3 lines gives a cell of 73.8.
    /// </summary>
    private const float line_height = 24.6f;
    private List<int> m_used_order;

    public FightRecordData(SkyWarProto.BattleLogSnapshoot data, int index, FightRecordScrollCellType cell_type, float cell_size, List<int> use_order)
    {
        m_total_data = data;
        m_log_index = index;
        m_cell_type = cell_type;
        m_used_order = use_order;
        if (cell_type == FightRecordScrollCellType.Main_Info)
        {
            m_cellsize = cell_size;
        }
        else if (cell_type == FightRecordScrollCellType.Prepare)
        {
            m_cellsize = line_height;
        }
        else
        {
            GenString();
        }
    }

    /// <summary>
    /// Prepare rows show a fixed text. Every other row returns its built text, which stays empty
    /// for main-info rows.
    /// </summary>
    public string GetText()
    {
        if (m_cell_type == FightRecordScrollCellType.Prepare)
        {
            return TextData.GetText(201406);
        }
        else
        {
            return m_text.ToString();
        }
    }

    private void GenString()
    {
        // An index out of range leaves an empty cell of size 0. Attack cells are checked against
        // the trigger list, round cells against the round list.
        if (m_total_data == null || (m_cell_type == FightRecordScrollCellType.Attack ? m_total_data.astbuffTigger.Count : m_total_data.astround.Count) <= m_log_index)
        {
            return;
        }

        if (m_cell_type == FightRecordScrollCellType.Attack)
        {
            var log_processor = new BuffTriggerLogProcessor(m_total_data, m_total_data.astbuffTigger[m_log_index], m_log_index, m_used_order);
            m_text.Append(log_processor.m_text.ToString());
            m_cellsize += log_processor.m_lines * line_height;
        }
        else
        {
            GenRoundString();
        }
    }

    private void GenRoundString()
    {
        var log_round = m_total_data.astround[m_log_index];
        m_cellsize += line_height;
        m_text.Append(TextData.GetText(201407, log_round.cid.ToString()));
    }
}
