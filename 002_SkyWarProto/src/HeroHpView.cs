/*
 * Converts hit points to a fraction and applies it to the Cur_hp slider and its tinted fill
 * through HeroHpBar.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroHpView : MonoBehaviour {
    public Slider Cur_hp;
    public Slider Recov_hp;
    

    private void SetHpPercent(float cur_hp, float recover_hp) {
        if(Cur_hp != null) {
            Cur_hp.value = cur_hp;
            HeroHpBar.SetHpBar(Cur_hp.transform, cur_hp);
        }
    }

    public void SetHp(int newest_hp, int max_hp, int max_recov_hp) {
        // 1.0f forces float division: 50 of 200 gives 0.25.
        float cur_percent = 1.0f * newest_hp/max_hp;
        float recover_percent = (max_recov_hp - 0.2f*(max_recov_hp-newest_hp))/max_hp;
        SetHpPercent(cur_percent, recover_percent);
    }
}
