/// <summary>
/// Ids of the hero constants in ResConstant.
/// </summary>
public class ConstantSystem
{
    public static class TYPE
    {
        public const int HERO_VIT_MAX = 10401;
        public const int HERO_RESERVE_HP_NOT_IN_TOWN = 10402;
        public const int HERO_RESERVE_HP_IN_TOWN = 10403;
        public const int HERO_VIT_GAIN_PER_HOUR = 10405;
        public const int HERO_WOUNDED_CD = 10406;
        public const int HERO_SUIT_MATCH = 10407;
        public const int WOUNDED_CLEAR_NODE = 10408;
        public const int HERO_LOAD_MIN = 10409;
        public const int HERO_GOLDBOX_MIN = 10410;
        public const int HERO_TREASURE_BOX = 10411;
        /// <summary>
        /// The quality ratios follow at HERO_QUALITY_BEGIN + quality id (1 to 6).
        /// </summary>
        public const int HERO_QUALITY_BEGIN = 10412;
    }
}
