/*
 * Sets a health bar's fill and tints its slider fill image from hp_empty through hp_half to
 * hp_full.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroHpBar {
    public HeroHpBar() {}

    static Color hp_full = new Color(0, 255f/255f, 13f/255f);
    static Color hp_half = new Color(255f/255f, 240f/255f, 0);
    static Color hp_empty = new Color(255f/255f, 42f/255f, 0);

    public static void SetHpBar(Transform root, float ratio) {
        UIUtility.SetFilled(root, ratio);
        Slider hp_slider = root.GetComponent<Slider>();
        // The fill is already applied; only the tint is skipped when there is no Slider, fill rect
        // or Image.
        if(hp_slider == null || hp_slider.fillRect == null) {
            return;
        }
        Image fill = hp_slider.fillRect.GetComponent<Image>();
        if (fill == null) {
            return;
        }
        Color color;
        // Ratio 0.75 blends halfway from hp_half to hp_full; 0.25 blends halfway from hp_empty to
        // hp_half.
        if(ratio > 0.5f) {
            color = Color.Lerp(hp_half, hp_full, (ratio - 0.5f)*2);
        } else {
            color = Color.Lerp(hp_empty, hp_half, ratio*2);
        }
        fill.color = color;
    }
}
