/*
 * Draws one cell of the order list in one of two forms: an order with its coin and exp rewards and
 * completed markers, or, for a null order, a placeholder showing the countdown to the next order.
 * The placeholder form subscribes to the given countdown, so Clean must be called before the cell
 * is discarded to remove those handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderItemView : BaseSelectableCellView<Order>
{
    /// <summary>
    /// The countdown this cell subscribed to in the placeholder form; Clean unsubscribes from it.
    /// </summary>
    public CountDown CD;
    public GameObject orderObj;             //订单
    public GameObject countdownObj;     //新订单倒计时

    //订单界
    public Text rewardCoinTxt;
    public Text rewardExpTxt;
    public Text countDownTxt;
    public GameObject completedBgObj;
    public GameObject selectedBgObj;
    public GameObject completedIconObj;

    //倒计时状态
    public Text cdTxt;

    override protected void OnCreat()
    {
        base.OnCreat();
        countDownTxt.text = TextData.GetText(201706);
    }

    public void Render(Order data, CountDown cd)
    {
        base.Render(data);
        if (data != null)
        {
            orderObj.SetActive(true);
            countdownObj.SetActive(false);
            rewardCoinTxt.text = data.RewardCoin.ToString();
            rewardExpTxt.text = data.RewardExp.ToString();
            // The completed background and icon show together, and only when the order is
            // satisfied.
            if (data.IsSatisfied())
            {
                completedBgObj.SetActive(true);
                completedIconObj.SetActive(true);
            }
            else
            {
                completedBgObj.SetActive(false);
                completedIconObj.SetActive(false);
            }
        }
        else
        {
            // The placeholder form needs a non-null countdown, whose ticks update cdTxt through
            // OnCountDown.
            orderObj.SetActive(false);
            countdownObj.SetActive(true);
            this.CD = cd;
            cd.onCountDown += OnCountDown;
            cd.onComplete += OnCompleted;
            CD.RefreshNow();
        }
    }

    public void SetSelected(bool isSelected)
    {
        selectedBgObj.SetActive(isSelected);
    }

    public void Clean()
    {
        if (CD != null)
        {
            CD.onComplete -= OnCompleted;
            CD.onCountDown -= OnCountDown;
        }
    }

    void OnCountDown(float leftTime, float total, object context)
    {
        // Seconds left are rounded to the nearest whole second, so 0.4 shows as 0.
        cdTxt.text = GameUtils.FormatLeftTimeStr(Mathf.RoundToInt(leftTime), 2);
    }

    void OnCompleted(object context)
    {
        
    }
}
