namespace SkyWarProto
{
    /// <summary>
    /// A hero's equipment slot. The code only uses the slot indexes 0 to 7 cast to it.
    /// </summary>
    public enum ENUMSLOT
    {
    }
}
