using zenrelin;
using UnityEngine;

/// <summary>
/// 按钮引导: highlights the button at path in its window.
/// </summary>
public class ButtonGuide : BaseGuideType
{
    private ResGuideButton m_data;

    public ButtonGuide(ResGuideButton button)
    {
        m_order = button.order;
        m_finger_dir = button.finger;
        m_window_path = button.window;
        m_data = button;
    }

    protected override Transform GetAttachedNode(BaseWindow window)
    {
        return GetTrans(window.transform, m_data.path);
    }
}
