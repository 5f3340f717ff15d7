/*
 * Holds one building's production state: calculator, output config row, stored count and last pick
 * time, plus initial count and start time read from attributes.
 */
using zenrelin;

public class ResOutputInfo : BaseDrivenDataModel
{
    public int BuildingID;
    public ResourceCalculator Calculator;
    public ResResOutput ResourceConfig;

    public int ResourceCount;
    public uint LastPickTime;

    public int InitialCount
    {
        get
        {
            return m_attributes.GetIntAttribute(4011);
        }
    }

    public uint StartTime
    {
        get
        {
            return (uint)m_attributes.GetIntAttribute(4012);
        }
    }

    public override void InitFromAttributes()
    {
    }
}
