public class TradeInfo
{
    /// <summary>
    /// 价格
    /// </summary>
    public int Price { get; set; }
    /// <summary>
    /// 物品信息
    /// </summary>
    public Goods GoodsInfo { get; set; }

    /// <summary>
    /// Server-side slot index of one of this role's own listings.
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// Server record this listing was built from, returned unchanged when withdrawing.
    /// </summary>
    public SkyWarProto.AuctionInfo RawData { get; set; }
}
