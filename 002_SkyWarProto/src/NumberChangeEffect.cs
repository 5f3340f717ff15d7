/*
 * Animates a Text showing an integer from its current value to a target over AnimTime seconds;
 * EnableEffect reads the start value, StartAnim fires OnIncrease or OnDecrease, and Update steps
 * the shown number each frame until it lands on the target and fires OnPlayOver.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数字变化动画脚本
/// </summary>
[RequireComponent(typeof(Text))]
public class NumberChangeEffect : MonoBehaviour
{
    public Text TextCom;

    private int prev_num;
    private int dest_num;

    private bool is_active;
    private bool is_raise;
    private float run_time;

    public float AnimTime = 1.0f;

    public Action OnIncrease;
    public Action OnDecrease;
    public Action OnPlayOver;

    void Start()
    {
        if (TextCom == null)
            TextCom = GetComponent<Text>();
    }


    public void EnableEffect(int dst)
    {
        // The Text must hold an integer string, or int.Parse throws.
        prev_num = int.Parse(TextCom.text);
        dest_num = dst;

        // Equal values count as a decrease, so OnDecrease fires for them.
        is_raise = dest_num > prev_num;

        StartAnim();
    }


    void Update()
    {
        UpdateAnim();
    }

    void StartAnim()
    {
        is_active = true;
        run_time = 0;

        if (is_raise)
        {
            if (OnIncrease != null)
                OnIncrease();
        }
        else
        {
            if (OnDecrease != null)
                OnDecrease();
        }
    }

    void StopAnim()
    {
        is_active = false;
        run_time = 0;
    }




    void UpdateAnim()
    {
        if (is_active)
        {
            run_time += Time.deltaTime;

            if (run_time < AnimTime)
            {
                // A linear step truncated to int: going from 10 to 20 with AnimTime 1, the Text
                // shows 15 at 0.5 seconds.
                int showNum = (int)((dest_num - prev_num) * (run_time / AnimTime) + prev_num);
                TextCom.text = showNum.ToString();
            }
            else
            {
                TextCom.text = dest_num.ToString();
                StopAnim();

                if (OnPlayOver != null)
                    OnPlayOver();
            }
        }
    }


}
