/*
 * Counts stacks of each buff id on a hero: AddBuff starts a new id at 1 or increments it,
 * RemoveBuff decrements it, and both then call RefreshBuffView.
 */
using UnityEngine;
using System.Collections.Generic;
using zenrelin;

public class HeroBuffView:MonoBehaviour {
    private Dictionary<int, int> m_buff_dic = new Dictionary<int, int>();

    public HeroBuffView() {}


    public void AddBuff(int buff_id) {
        if(m_buff_dic.ContainsKey(buff_id)) {
            m_buff_dic[buff_id] ++;
        } else {
            m_buff_dic.Add(buff_id, 1);
        }
        RefreshBuffView();
    }

    public void RemoveBuff(int buff_id) {
        if(m_buff_dic.ContainsKey(buff_id)) {
            m_buff_dic[buff_id] --;
        } else {
            // Unknown ids are logged and return without a refresh.
            Debug.LogError("Try to remove a buff which is not existed!!!");
            return;
        }
        RefreshBuffView();
    }

    private void RefreshBuffView() {

    }
}
