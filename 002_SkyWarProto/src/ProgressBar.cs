/*
 * Shows a 0 to 1 value on an Image, either by stretching its RectTransform width between minWidth
 * and maxWidth or by setting fillAmount; the Value setter clamps and pushes each change to the
 * image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
	public enum BarType
	{
		// 宽度类型
		UseWidth,

        // fillamount类型
        UseFill,
	}
    /// <summary>
    /// 进度条类型
    /// </summary>
	public BarType barType;

    /// <summary>
    /// 进度条
    /// </summary>
	public Image barImg;

    /// <summary>
    /// 0%时的大小
    /// </summary>
	public float minWidth;

    /// <summary>
    /// 100%时的大小
    /// </summary>
	public float maxWidth = 100;


    /// <summary>
    /// 私有变量
    /// </summary>
	private float _val;
    private bool firstSet = true;


    /// <summary>
    /// 进度条的值
    /// </summary>
	public float Value
    {
        get
        {
            return _val;
        }
        set
        {
            // Compares against the unclamped value; firstSet forces the first assignment through
            // even when it equals the default 0.
            if(!Mathf.Approximately(_val, value) || firstSet)
            {
                _val = Mathf.Clamp01(value);
                SetBarProgress(_val);
                firstSet = false;
            }
        }
    }
    
    /// <summary>
    /// 设置进度条的大小
    /// </summary>
    /// <param name="percent"></param>
    private void SetBarProgress(float percent)
    {
        if (barType == BarType.UseWidth)
        {
            // With minWidth 0 and maxWidth 100, a value of 0.25 gives a width of 25.
            float destWidth = Mathf.Lerp(minWidth, maxWidth, percent);

            Vector2 barSize = barImg.rectTransform.sizeDelta;

            barSize.x = destWidth;

            barImg.rectTransform.sizeDelta = barSize;
        }
        else
        {
            barImg.fillAmount = percent;
        }
    }
}
