/*
 * Computes a hero's combat value as the sum of three parts: a naked part, a skill part and an
 * equipment part. The naked part multiplies the level base by four ratios. The equipment part
 * multiplies the equipment base by one ratio. Each part is rounded down. Every setter for a base
 * or ratio recomputes its own part at once, so the inputs can be set in any order. Ratios start at
 * 1 and bases start at 0.
 */
using UnityEngine;

public class CombatEffectiveness
{
    /// <summary>
    /// Cached value, refreshed only by CalculateNakedValue when one of its inputs is set.
    /// </summary>
    private int m_hero_naked_combat;
    private int m_hero_equip_combat;

    public int m_total_value
    {
        get
        {
            // The skill value is added exactly as stored. The other two parts are the cached,
            // rounded-down results.
            return m_hero_naked_combat + m_skill_combat + m_hero_equip_combat;
        }
    }
    
    private float _m_level_base_combat = 0f;
    public float m_level_base_combat
    {
        get
        {
            return _m_level_base_combat;
        }
        set
        {
            _m_level_base_combat = value;
            CalculateNakedValue();
        }
    }

    private int _m_skill_combat = 0;
    public int m_skill_combat
    {
        get
        {
            return _m_skill_combat;
        }
        set
        {
            _m_skill_combat = value;
        }
    }

    private float _m_quality_ratio = 1.0f;
    public float m_quality_ratio
    {
        get
        {
            return _m_quality_ratio;
        }
        set
        {
            _m_quality_ratio = value;
            CalculateNakedValue();
        }
    }

    private float _m_star_ratio = 1.0f;
    public float m_star_ratio
    {
        get
        {
            return _m_star_ratio;
        }
        set
        {
            _m_star_ratio = value;
            CalculateNakedValue();
        }
    }

    private float _m_combination_ratio = 1.0f;
    public float m_combination_ratio
    {
        get
        {
            return _m_combination_ratio;
        }
        set
        {
            _m_combination_ratio = value;
            CalculateNakedValue();
        }
    }

    private float _m_id_cfg_ratio = 1.0f;
    public float m_id_cfg_ratio
    {
        get
        {
            return _m_id_cfg_ratio;
        }
        set
        {
            _m_id_cfg_ratio = value;
            CalculateNakedValue();
        }
    }

    private float _m_equip_quality_ratio = 1.0f;
    /// <summary>
    /// Despite the different name, this property reads and writes the same ratio that multiplies
    /// the equipment base.
    /// </summary>
    public float m_equip_suit_ratio
    {
        get
        {
            return _m_equip_quality_ratio;
        }
        set
        {
            _m_equip_quality_ratio = value;
            CalculateEquipValue();
        }
    }

    private float _m_equip_base_combat = 0f;
    public float m_equip_base_combat
    {
        get
        {
            return _m_equip_base_combat;
        }
        set
        {
            _m_equip_base_combat = value;
            CalculateEquipValue();
        }
    }

    private void CalculateNakedValue()
    {
        // Example: base 100, quality 1.5, star 1.25 and other ratios 1 give 187.5, which rounds
        // down to 187.
        m_hero_naked_combat = Mathf.FloorToInt(_m_level_base_combat * _m_id_cfg_ratio * _m_quality_ratio * _m_star_ratio * _m_combination_ratio);
    }

    private void CalculateEquipValue()
    {
        // Example: base 50 with ratio 1.5 gives 75.
        m_hero_equip_combat = Mathf.FloorToInt(_m_equip_base_combat * _m_equip_quality_ratio);
    }

}
