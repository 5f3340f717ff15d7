/*
 * Lets a non-UI Renderer be clipped by the nearest RectMask2D. It registers itself as an
 * IClippable, and when the mask calls Cull it switches the UNITY_UI_MASKCLIP keyword and writes
 * the clip rect to _ClipRect in world space. Registration is refreshed on Start, enable, disable
 * and RecalculateClipping.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class UIClippableRender : UIBehaviour, IClippable
{
	Renderer m_renderer;
	public Renderer Render
	{
		get 
		{
			if (m_renderer == null)
				m_renderer = GetComponent<Renderer> ();
			return m_renderer;
		}
	}

	RectTransform m_rectTr;
	protected override void Start()
	{
		base.Start();
		m_rectTr = GetComponent<RectTransform> ();
		UpdateClipParent ();
	}
    /// Rectangle the RectTransform will be clipped to.
    public RectTransform rectTransform
    {
        get
        {
            if (m_rectTr == null)
                m_rectTr = TortaDorTools.GetOrAddComponent<RectTransform>(gameObject);
            return m_rectTr;
        }
    }

    protected override void OnEnable()
    {
		base.OnEnable();
		UpdateClipParent ();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        UpdateClipParent();
    }

	//为材料设置变换的裁剪区域，以便材料
	//能实现我们想要的裁剪效果。
	public void Cull(Rect clipRect, bool validRect)
	{
		 // An invalid rect turns the keyword off and leaves _ClipRect as it was.
		 if (validRect)//根据裁剪区域要求开关相应的宏命令
		    Render.material.EnableKeyword ("UNITY_UI_MASKCLIP");
		 else 
		 	Render.material.DisableKeyword ("UNITY_UI_MASKCLIP");

		 if (!validRect)
		 	return;
		// The rect's corners are mapped to world space through the canvas transform before they
		// are stored.
		Matrix4x4 localToParent = canvas.transform.localToWorldMatrix;
		Vector3 from = localToParent.MultiplyPoint((Vector3)(clipRect.min));
		Vector3 to = localToParent.MultiplyPoint((Vector3)(clipRect.max));
		Vector4 clip = new Vector4(from.x,from.y,to.x,to.y);
		Render.sharedMaterial.SetVector ("_ClipRect", clip);
	}

    Canvas m_canvas;
    /// <summary>
    /// Canvas the Graphic is drawing to.
    /// </summary>
    public Canvas canvas
    {
        get
        {
            if (m_canvas == null)
            {
                m_canvas = this.gameObject.GetComponentInParent<Canvas>();
            }
            return m_canvas;
        }
    }

    public void RecalculateClipping()
    {
        //链接裁剪
        UpdateClipParent();
    }


    RectMask2D m_ParentMask;
	void UpdateClipParent()
	{
        // An inactive component resolves to no mask, so disabling it unregisters it from its old
        // mask.
        var newParent = (!this.IsActive()) ? null : MaskUtilities.GetRectMaskForClippable(this);
       
        //如果设置的新的裁剪器改变，则先移除旧的绑定
        if (newParent != m_ParentMask && m_ParentMask != null)
            m_ParentMask.RemoveClippable(this);
        //将该对象绑定到新的裁剪器中
        if (newParent != null)
        {
            newParent.AddClippable(this);
        }
        //记录新的裁剪器
        m_ParentMask = newParent;

    }

	public void SetClipRect(Rect value, bool validRect)
	{

	}
}
