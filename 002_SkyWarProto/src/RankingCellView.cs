/*
 * One row of the ranking list, filled by the scroller controller through SetData, which stores the
 * rank type and entry and redraws the row. Ranks up to 3 use a dedicated child, and larger ranks
 * are assembled from digit sprites. The value is shown under "prosperity" when the rank type is 0,
 * otherwise under "combat". Clicking requests the role info for the row's uid and opens the view
 * window with the result.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;

public class RankingCellView : EnhancedScrollerCellView
{

    int m_rank_type;
    SkyWarProto.RankUnit m_data;

    public virtual void SetData(int rank_type, SkyWarProto.RankUnit data)
    {
        // Activates the cell before filling it.
        SetActive(transform, true);

        m_rank_type = rank_type;
        m_data = data;

        SetContent();
    }

    public void OnClick()
    {
        TCoreSystem<RankingSys>.Instance.TryGetRankingRoleInfo((int)m_data.uiUid, info => {
            TCoreSystem<UISys>.Instance.OpenWindow("Ranking/view_other_window", UILayer.Dynamic, info);
        });
    }

    void SetContent()
    {
        // Null data returns before any label is set, so earlier content stays visible.
        if (m_data == null) return;
        SetRank(m_data.iRankIdx);
        SetLabel(Find("name"), m_data.szName);
        SetLabel(Find("level"), m_data.iLevel.ToString());
        if (m_rank_type == 0)
        {
            ShowChild(Find("value"), "prosperity");
            SetLabel(Find("value/prosperity"), m_data.iValue.ToString());
        }
        else
        {
            ShowChild(Find("value"), "combat");
            SetLabel(Find("value/combat"), m_data.iValue.ToString());
        }
    }

    void SetRank(int rank)
    {
        Transform rank_trans = Find("rank");
        // Ranks 1 to 3 show the child named after the number.
        if (rank <= 3)
        {
            ShowChild(rank_trans, rank.ToString());
        }
        else
        {
            ShowChild(rank_trans, "passerby");
            
            // hundreds_digit tens_digit ones_digit
            Transform passerby_trans = rank_trans.Find("passerby");
            // Splits the rank into digits, e.g. 205 gives 2, 0, 5 and 47 gives 0, 4, 7.
            int hundreds_digit = rank / 100;
            int tens_digit = rank % 100 / 10;
            int ones_digit = rank % 10;

            // Once the hundreds digit is shown, a zero tens digit must also be drawn as "0" (205,
            // not "25").
            bool show_tens = false;

            if (hundreds_digit > 0)
            {
                show_tens = true;
                SetActive(passerby_trans.Find("hundreds_digit"), true);
                LoadIcon(passerby_trans.Find("hundreds_digit"), "Ranking/", hundreds_digit.ToString());
            }
            else
            {
                SetActive(passerby_trans.Find("hundreds_digit"), false);
            }

            if (tens_digit > 0)
            {
                show_tens = true;
                SetActive(passerby_trans.Find("tens_digit"), true);
                LoadIcon(passerby_trans.Find("tens_digit"), "Ranking/", tens_digit.ToString());
            }
            else
            {
                if (show_tens)
                {
                    SetActive(passerby_trans.Find("tens_digit"), true);
                    LoadIcon(passerby_trans.Find("tens_digit"), "Ranking/", "0");
                }
                else
                {
                    SetActive(passerby_trans.Find("tens_digit"), false);
                }
            }

            // The ones digit is loaded for every rank above 3 and is never hidden here.
            LoadIcon(passerby_trans.Find("ones_digit"), "Ranking/", ones_digit.ToString());
        }
    }
}
