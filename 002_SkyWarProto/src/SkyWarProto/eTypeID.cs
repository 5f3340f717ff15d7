namespace SkyWarProto
{
    /// <summary>
    /// Ids of the auction requests, named after their body types; each reply is the id + 1.
    /// </summary>
    public enum eTypeID
    {
        eType_CSAuctionItemsReq = 701,
        eType_CSAuctionBuyItemReq = 703,
        eType_CSAuctionRoleItemsReq = 705,      // no body
        eType_CSAuctionRoleOnReq = 707,
        eType_CSAuctionRoleOffReq = 709,
        eType_CSAuctionRoleExpandReq = 711      // no body
    }
}
