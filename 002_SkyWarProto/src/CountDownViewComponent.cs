/*
 * Unity view that shows a countdown's remaining time as formatted text and its progress on a bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownViewComponent : MonoBehaviour
{
    public Text leftTimeTxt;
    public ProgressBar progressBar;

    public void Refresh(int total, int left)
    {
        leftTimeTxt.text = GameUtils.FormatLeftTimeStr(left);
    }

    public void Progress(float progress)
    {
        progressBar.Value = progress;
    }
}
