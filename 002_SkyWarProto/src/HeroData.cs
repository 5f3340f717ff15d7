/*
 * Computes a hero's total attributes from two separately computed parts. The base part is the
 * level base attribute scaled by the per-hero ratio attribute and by the quality, star and
 * combination factors. The equipment part is the equipment base attribute scaled by one equipment
 * ratio. Each public setter stores its input, recomputes only the part that input feeds, then adds
 * both parts again into m_total_value, so the total is current after any single assignment. Until
 * a setter runs, the parts and the total keep their freshly constructed values.
 */
using UnityEngine;

/////////////////////属性计算//////////////////////
/////////////////////属性计算//////////////////////
public class HeroData 
{	
	public HeroAttribute			m_total_value					= new HeroAttribute();                                                                                        //! 英雄总属性

	private HeroAttribute			m_hero_naked_attr				= new HeroAttribute();                                                                                        //! 英雄基础属性
	private HeroAttribute			m_hero_equip_attr				= new HeroAttribute();                                                                                        //! 英雄装备属性
	
	private float 					_m_quality_ratio 				= 1.0f;                                                                                                       //! 英雄品质系数
	private float 					_m_combination_ratio			= 1.0f;                                                                                                       //! 英雄组合技能加成
	
	private HeroAttribute 			_m_id_cfg_ratio					= new HeroAttribute();                                                                                        //! 英雄装备穿戴比例

	private HeroAttribute           _m_level_base_attr				= new HeroAttribute();                                                                                        //! 英雄品质配置属性  
	
	private float 					_m_equip_quality_ratio 			= 1.0f;                                                                                                       //! 装备品质调整值
	private HeroAttribute     		_m_equip_base_attr              = new HeroAttribute();                                                                                        //! 装备配置属性

	/// <summary>
	/// Stored without the implicit 1, so the default of 0 gives a star multiplier of 1 in the base
	/// calculation.
	/// </summary>
	private float 					_m_star_ratio 					= 0.0f;                                                                                                       //! 英雄星级提升
	
	public float 		m_quality_ratio 							//! 英雄品质调整值
	{
		set{ _m_quality_ratio = value;	CalculateNakedValue();	CalculateTotalValue(); }
		get{ return _m_quality_ratio; }
	}

	public float 	m_star_ratio 										//! 英雄星级提升值
	{
		set{ _m_star_ratio = value;		CalculateNakedValue();	CalculateTotalValue(); }
		// The getter adds 1 to the stored value, so it does not round-trip: assigning 0.5 reads
		// back 1.5, and reading the value and writing it back raises it by 1 each time.
		get{ return _m_star_ratio + 1.0f; }
	}

	public float 	m_combination_ratio 								//! 英雄组合技能加成系数
	{
		set{ _m_combination_ratio = value;	 CalculateNakedValue();	CalculateTotalValue(); }
		get{ return _m_combination_ratio; }
	}

	public HeroAttribute 	m_id_cfg_ratio 								//! 英雄专属调整值
	{
		set{ _m_id_cfg_ratio = value;	 CalculateNakedValue();	CalculateTotalValue(); }
		get{ return _m_id_cfg_ratio; }
	}

	public HeroAttribute 	m_level_base_attr 							//! 英雄品质对应数值
	{
		set{ _m_level_base_attr = value; CalculateNakedValue();	CalculateTotalValue(); }
		get{ return _m_level_base_attr; }
	}
	
	public float 	m_equip_suit_ratio 									//! 英雄装备组合技能系数
	{
		// Despite its name, this setter writes the equipment quality ratio, which scales only the
		// equipment part.
		set{ _m_equip_quality_ratio = value;	CalculateEquipValue();	CalculateTotalValue(); }
		get{ return _m_equip_quality_ratio; }
	}
	
	public HeroAttribute 			m_equip_base_attr			 	    //! 英雄装备基础提升数值
	{
		set{ _m_equip_base_attr = value; 	CalculateEquipValue();	CalculateTotalValue(); }
		get{ return _m_equip_base_attr; }
	}

	public HeroData()
	{}

	/////////////////////////////////////! 拓展计算
	
	private void CalculateNakedValue()
	{
		// Reads the star factor through the property, so the stored value plus 1 is used. With
		// quality 2, stored star 0.5 and combination 1, the per-hero ratio attribute is scaled by
		// 2 × 1.5 × 1 = 3 before being combined with the level base attribute through
		// HeroAttribute's * operator.
		m_hero_naked_attr = _m_level_base_attr * (_m_id_cfg_ratio * _m_quality_ratio * m_star_ratio * _m_combination_ratio);
	}

	private void CalculateEquipValue()
	{
		m_hero_equip_attr = _m_equip_base_attr * _m_equip_quality_ratio;
	}

	private void CalculateTotalValue()
	{
		// Must run after the part that changed has been recomputed; the other part is reused as
		// last computed.
		m_total_value = m_hero_naked_attr + m_hero_equip_attr;
	}

}
