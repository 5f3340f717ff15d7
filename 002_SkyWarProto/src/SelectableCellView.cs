using System;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Basic class of selectable cell view.
/// </summary>
/// <typeparam name="T">Type of item</typeparam>
public abstract class BaseSelectableCellView<T> : MonoBehaviour
{
    public delegate void OnSelectCellView(BaseSelectableCellView<T> cell, T data);
    protected T m_data;

    /// <summary>
    /// Listener to a selecting data.
    /// </summary>
	private OnSelectCellView m_onSelectLevelDelegate;

    /// <summary>
    /// Awake is private, so subclasses put their setup in OnCreat instead.
    /// </summary>
    void Awake()
	{
		OnCreat ();
	}

	protected virtual void OnCreat()
	{
						
	}
    /// <summary>
    /// Set a listener that occurs when a data was selected.
    /// </summary>
    /// <param name="del"></param>
    public void SetOnSelectListener(OnSelectCellView del)
    {
        m_onSelectLevelDelegate = del;
    }


    /// <summary>
    /// 渲染
    /// </summary>
    /// <param name="data"></param>
    public virtual void Render(T data)
    {
        m_data = data;
    }


    /// <summary>
    /// 选中时回调
    /// </summary>
	public virtual void OnSelect()
    {
        // Reports whatever Render last stored, which is the default value of T if Render has not
        // run yet.
        if (null != m_onSelectLevelDelegate)
            m_onSelectLevelDelegate(this, m_data);
		
    }

    /// <summary>
    /// 点击选中时回调
    /// </summary>
    public virtual void OnClick()
    {
        // Click plays the click sound before notifying, while OnSelect notifies silently.
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        if (null != m_onSelectLevelDelegate)
            m_onSelectLevelDelegate(this, m_data);
    }


    /// <summary>
    /// 非选中时回调
    /// </summary>
    public virtual void OnDeselect()
    {

    }


    /// <summary>
    /// 获取数据
    /// </summary>
    /// <returns></returns>
	public 	T GetData()
	{
		return m_data;
	}
}







/// <summary>
/// Basic class of selectable cell view.
/// </summary>
/// <typeparam name="T">Type of item</typeparam>
public class BaseEnhancedSelectableCellView<T> : EnhancedScrollerCellView
{
    public delegate void OnSelectEnhancedCellView(BaseEnhancedSelectableCellView<T> cell, T data);

    /// <summary>
    /// Listener to a selecting data.
    /// </summary>
    private OnSelectEnhancedCellView m_onSelectLevelDelegate;

    /// <summary>
    /// Set a listener that occurs when a data was selected.
    /// </summary>
    /// <param name="del"></param>
    public void SetOnSelectListener(OnSelectEnhancedCellView del)
	{
        m_onSelectLevelDelegate = del;
	}

    protected T m_data;

    /// <summary>
    /// 渲染
    /// </summary>
    /// <param name="data"></param>
    public virtual void Render(T data)
    {
        m_data = data;
    }


    /// <summary>
    /// 选中时回调
    /// </summary>
    public void OnSelect()
	{
        if (null != m_onSelectLevelDelegate)
            m_onSelectLevelDelegate(this, m_data);
	}

    /// <summary>
    /// 点击选中时回调
    /// </summary>
    public virtual void OnClick()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        if (null != m_onSelectLevelDelegate)
            m_onSelectLevelDelegate(this, m_data);
    }
}
