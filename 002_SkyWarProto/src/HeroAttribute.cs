/*
 * Holds nine integer hero stats, used for config base values, per-mille ratio sets and summed
 * equipment stats. Addition and subtraction work field by field. Multiplying by another attribute
 * set treats its fields as per-mille factors, and multiplying by a float scales every field, both
 * flooring each result. Results are new instances, except when an operand is null or the float is
 * non-positive: then an operand itself is returned, so callers may end up sharing one object.
 */
using zenrelin;
using UnityEngine;

public class HeroAttribute
{
    public int Health;
    public int Attack;
    public int SkillAttack;
    public int PhysicsDefense;
    public int SkillDefense;
    public int Critical;
    public int Dodge;
    public int Speed;
    public int Load;

    public HeroAttribute()
    { }
    /// <summary>
    /// Copies the nine stats from a config row; the row must be non-null.
    /// </summary>
    public HeroAttribute(ResHeroAttr res_attr)
    {
        Health = res_attr.Health;
        Attack = res_attr.Attack;
        SkillAttack = res_attr.SkillAttack;
        PhysicsDefense = res_attr.PhysicsDefense;
        SkillDefense = res_attr.SkillDefense;
        Critical = res_attr.Critical;
        Dodge = res_attr.Dodge;
        Speed = res_attr.Speed;
        Load = res_attr.Load;
    }

    public void Reset()
    {
        Health = 0;
        Attack = 0;
        SkillAttack = 0;
        PhysicsDefense = 0;
        SkillDefense = 0;
        Critical = 0;
        Dodge = 0;
        Speed = 0;
        Load = 0;
    }

    /// <summary>
    /// A null operand returns the other operand itself, not a copy.
    /// </summary>
    public static HeroAttribute operator + (HeroAttribute a, HeroAttribute b)
    {
        if (a == null)
        {
            return b;
        }
        if (b == null)
        {
            return a;
        }
        HeroAttribute total = new HeroAttribute();
        total.Health = a.Health + b.Health;
        total.Attack = a.Attack + b.Attack;
        total.SkillAttack = a.SkillAttack + b.SkillAttack;
        total.PhysicsDefense = a.PhysicsDefense + b.PhysicsDefense;
        total.SkillDefense = a.SkillDefense + b.SkillDefense;
        total.Critical = a.Critical + b.Critical;
        total.Dodge = a.Dodge + b.Dodge;
        total.Speed = a.Speed + b.Speed;
        total.Load = a.Load + b.Load;
        return total;
    }
    /// <summary>
    /// As with +, a null operand returns the other operand as it is.
    /// </summary>
    public static HeroAttribute operator - (HeroAttribute a, HeroAttribute b)
    {
        if (a == null)
        {
            return b;
        }
        if (b == null)
        {
            return a;
        }
        HeroAttribute total = new HeroAttribute();
        total.Health = a.Health - b.Health;
        total.Attack = a.Attack - b.Attack;
        total.SkillAttack = a.SkillAttack - b.SkillAttack;
        total.PhysicsDefense = a.PhysicsDefense - b.PhysicsDefense;
        total.SkillDefense = a.SkillDefense - b.SkillDefense;
        total.Critical = a.Critical - b.Critical;
        total.Dodge = a.Dodge - b.Dodge;
        total.Speed = a.Speed - b.Speed;
        total.Load = a.Load - b.Load;
        return total;
    }
    /// <summary>
    /// The second operand holds per-mille factors: Attack 200 with 1500 → floor(200 × 1.5) = 300. A
    /// null operand returns the other operand itself.
    /// </summary>
    public static HeroAttribute operator * (HeroAttribute a, HeroAttribute b)
    {
        if (a == null)
        {
            return b;
        }
        if (b == null)
        {
            return a;
        }
        HeroAttribute total = new HeroAttribute();
        total.Health = Mathf.FloorToInt(a.Health * (b.Health * 0.001f));
        total.Attack = Mathf.FloorToInt(a.Attack * (b.Attack * 0.001f));
        total.SkillAttack = Mathf.FloorToInt(a.SkillAttack * (b.SkillAttack * 0.001f));
        total.PhysicsDefense = Mathf.FloorToInt(a.PhysicsDefense * (b.PhysicsDefense * 0.001f));
        total.SkillDefense = Mathf.FloorToInt(a.SkillDefense * (b.SkillDefense * 0.001f));
        total.Critical = Mathf.FloorToInt(a.Critical * (b.Critical * 0.001f));
        total.Dodge = Mathf.FloorToInt(a.Dodge * (b.Dodge * 0.001f));
        total.Speed = Mathf.FloorToInt(a.Speed * (b.Speed * 0.001f));
        total.Load = Mathf.FloorToInt(a.Load * (b.Load * 0.001f));
        return total;
    }
    /// <summary>
    /// A null attribute set is logged and returned as null. A factor of 0 or less returns a itself
    /// unscaled rather than zeroing it.
    /// </summary>
    public static HeroAttribute operator * (HeroAttribute a, float b)
    {
        if (a == null)
        {
            Debug.LogError("Fetal Error [HeroAttribute operator *] get null param!!!");
            return a;
        }
        if (b <= 0)
        {
            return a;
        }
        HeroAttribute total = new HeroAttribute();
        // Example: Health 101 × 0.5 → floor(50.5) = 50.
        total.Health = Mathf.FloorToInt(a.Health * b);
        total.Attack = Mathf.FloorToInt(a.Attack * b);
        total.SkillAttack = Mathf.FloorToInt(a.SkillAttack * b);
        total.PhysicsDefense = Mathf.FloorToInt(a.PhysicsDefense * b);
        total.SkillDefense = Mathf.FloorToInt(a.SkillDefense * b);
        total.Critical = Mathf.FloorToInt(a.Critical * b);
        total.Dodge = Mathf.FloorToInt(a.Dodge * b);
        total.Speed = Mathf.FloorToInt(a.Speed * b);
        total.Load = Mathf.FloorToInt(a.Load * b);
        return total;
    }
}
