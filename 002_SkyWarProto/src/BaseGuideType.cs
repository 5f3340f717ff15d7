using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One step of a window guide: highlights a node of the window at m_window_path, and a click on
/// that node moves TaskGuideSys to the next step.
/// </summary>
public abstract class BaseGuideType
{
    public BaseWindow m_curr_window;
    public int m_order;
    public string m_window_path;
    public int m_finger_dir;

    Transform m_effect_node;
    Button m_click_button;

    protected abstract Transform GetAttachedNode(BaseWindow window);

    /// <summary>
    /// True when the window is the one this step guides; the highlight goes on at once when the
    /// node is already there.
    /// </summary>
    public bool CheckShowGuide(BaseWindow window)
    {
        if (window == null || window.m_ResPath != m_window_path)
        {
            return false;
        }
        m_curr_window = window;
        Transform node = GetAttachedNode(window);
        if (node != null)
        {
            AddHighLightEffect(window, node);
            AddClickEvent(node);
        }
        return true;
    }

    public virtual void Destroy()
    {
        RemoveHighLightEffect();
        RemoveClickEvent();
        m_curr_window = null;
    }

    public void Reset()
    {
        Destroy();
    }

    /// <summary>
    /// Puts a GuideEffect node under the guided node; m_finger_dir turns its finger.
    /// </summary>
    protected void AddHighLightEffect(BaseWindow window, Transform node)
    {
        RemoveHighLightEffect();
        if (node == null)
        {
            return;
        }
        GameObject effect = new GameObject(TaskGuideSys.GUIDE_EFF_NODE_NAME);
        effect.transform.SetParent(node, false);
        effect.transform.localEulerAngles = new Vector3(0, 0, m_finger_dir);
        m_effect_node = effect.transform;
    }

    protected void RemoveHighLightEffect()
    {
        if (m_effect_node != null)
        {
            Object.Destroy(m_effect_node.gameObject);
        }
        m_effect_node = null;
    }

    protected void AddClickEvent(Transform node)
    {
        RemoveClickEvent();
        m_click_button = node == null ? null : node.GetComponent<Button>();
        if (m_click_button != null)
        {
            m_click_button.onClick.AddListener(OnClickGuideNode);
        }
    }

    protected void RemoveClickEvent()
    {
        if (m_click_button != null)
        {
            m_click_button.onClick.RemoveListener(OnClickGuideNode);
        }
        m_click_button = null;
    }

    void OnClickGuideNode()
    {
        TCoreSystem<TaskGuideSys>.Instance.NextGuide();
    }

    protected Transform GetTrans(Transform parent, string path)
    {
        if (parent == null)
        {
            return null;
        }
        return string.IsNullOrEmpty(path) ? parent : parent.Find(path);
    }
}
