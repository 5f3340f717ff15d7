// Stand-in for Unity's UnityEngine.UI.Image (keeps sprite and fill; no rendering): not the engine.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        /// <summary>Sizes the RectTransform to the sprite's pixel size.</summary>
        public void SetNativeSize()
        {
            if (m_Sprite == null)
                return;
            var r = m_Sprite.rect;
            rectTransform.sizeDelta = new Vector2(r.width, r.height);
        }
    }
}
