/*
 * Sets aside a band of 10000 attribute ids for each value kind, in this order from 1 to 80000:
 * string, int, uint, long, ulong, short, ushort and byte. START and END markers frame each band,
 * and the named ids sit just above START, so an id's kind follows from the band it falls in.
 */
namespace SGame
{
    public static class BuildingAttributeConst
    {
        public const int ATTR_STR_START = 1;
        public const int ATTR_STR_END = 10000;
        
        public const int ATTR_INT_START = 10001;
        public const int ATTR_INT_RES_ID = 10002;
        public const int ATTR_INT_INIT_POS_X = 10003;
        public const int ATTR_INT_INIT_POS_Y = 10004;
        public const int ATTR_INT_LEVEL = 10005;

        /// <summary>
        /// 10006 is left unassigned between level and size.
        /// </summary>
        public const int ATTR_INT_SIZE_X = 10007;
        public const int ATTR_INT_SIZE_Y = 10008;
        public const int ATTR_INT_PRICE = 10009;
        public const int ATTR_INT_UPGRADE_LEFT_TIME = 10010;
        public const int ATTR_INT_END = 20000;
        
        public const int ATTR_UINT_START = 20001;
        public const int ATTR_UINT_START_UPGRADE_TIME = 20002;
        public const int ATTR_UINT_END = 30000;
        
        /// <summary>
        /// The long, ulong, short and ushort bands define only markers, no ids.
        /// </summary>
        public const int ATTR_LONG_START = 30001;
        public const int ATTR_LONG_END = 40000;

        public const int ATTR_ULONG_START = 40001;
        public const int ATTR_ULONG_END = 50000;
        
        public const int ATTR_SHORT_START = 50001;
        public const int ATTR_SHORT_END = 60000;
        
        public const int ATTR_USHORT_START = 60001;
        public const int ATTR_USHORT_END = 70000;

        public const int ATTR_BYTE_START = 70001;
        public const int ATTR_BYTE_MOVABLE = 70002;
        public const int ATTR_BYTE_END = 80000;
    }
}
