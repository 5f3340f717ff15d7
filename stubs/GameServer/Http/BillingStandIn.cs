// Stand-in for the SDK's billing service (/pay/create_order, /pay/verify, /pay/product_id,
// /pay/product_list); not the real service. Nothing is ever paid here: verify answers "unpaid"
// unless a test itself sets PaidForTest.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

public static class BillingStandIn
{
    /// <summary>Only tests set this; with it false, no order is ever paid.</summary>
    public static bool PaidForTest;

    /// <summary>Raised once per order when it is verified as paid: the account's ez_openid and the product id.</summary>
    public static event System.Action<string, string> OrderPaid;

    class Order
    {
        public string Id, EzOpenId, ProductId;
        public bool Paid;
    }

    static readonly Dictionary<string, Order> s_orders = new Dictionary<string, Order>();

    public static string CreateOrder(NameValueCollection q)
    {
        if (string.IsNullOrEmpty(q["ez_openid"]) || string.IsNullOrEmpty(q["productid"]))
            return HttpStandIn.Json("result", "param error");
        var order = new Order { Id = "SW" + (s_orders.Count + 1).ToString("D8"), EzOpenId = q["ez_openid"], ProductId = q["productid"] };
        s_orders[order.Id] = order;
        return HttpStandIn.Json("result", "success", "order_id", order.Id);
    }

    public static string Verify(NameValueCollection q)
    {
        Order order;
        if (q["order_id"] == null || !s_orders.TryGetValue(q["order_id"], out order))
            return HttpStandIn.Json("result", "order not found");
        if (order.Paid)
            return HttpStandIn.Json("result", "order is used", "order_id", order.Id);
        if (!PaidForTest)
            return HttpStandIn.Json("result", "unpaid", "order_id", order.Id);
        order.Paid = true;
        if (OrderPaid != null)
            OrderPaid(order.EzOpenId, order.ProductId);
        return HttpStandIn.Json("result", "success", "order_id", order.Id);
    }

    /// <summary>Restore: a paid order of the product, if any.</summary>
    public static string ProductId(NameValueCollection q)
    {
        Order order = s_orders.Values.FirstOrDefault(o => o.Paid && o.ProductId == q["product_id"]);
        if (order == null)
            return HttpStandIn.Json("result", "no paid order");
        return HttpStandIn.Json("result", "success", "order_id", order.Id, "id", order.ProductId);
    }

    /// <summary>Restore: every paid product, as a comma list.</summary>
    public static string ProductList(NameValueCollection q)
    {
        var paid = s_orders.Values.Where(o => o.Paid).ToList();
        if (paid.Count == 0)
            return HttpStandIn.Json("result", "no paid order");
        return HttpStandIn.Json("result", "success", "order_id", paid[0].Id, "list", string.Join(",", paid.Select(o => o.ProductId)));
    }
}
