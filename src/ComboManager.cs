/*
 * Counts consecutive correct answers. Combo adds to the running count and, from the second hit on,
 * shows the compliment and the background effect. It awards extra score when several hits land at
 * once and reports activity progress. BreakCombo resets the count and hides the effect.
 */
using UnityEngine;
using BetaLog;

public class ComboManager : MonoBehaviour
{
    public PlayLogic.Compliment _compliment;
    public ComboBGEffect _comboBGEffect;
    int _comboNum;
    bool isComboStatus = false;

    public void Combo()
    {
        Combo(1);
    }

    public void Combo(int times)
    {
        _comboNum += times;
        if (_comboNum > 1)
        {
            isComboStatus = true;
            _compliment.Show(_comboNum);
            _compliment.showComboNum(_comboNum);
            _comboBGEffect.ShowComboBGEffect(true, _comboNum);
        }
        if (times > 1)
        {
            int firstScore = times - 1;
            int comboScore = 0;

            // Beyond the first hit, each hit in a batch earns one point plus a combo value: the
            // count before the batch plus i, capped at 6. For example, going from 3 to 6 with
            // times 3 gives 2 + (3 + 4) = 9 extra points.
            for (int i = 0; i < times - 1; i++)
            {
                int _tempComboValue = _comboNum - times + i;
                if (_tempComboValue > 6)
                {
                    _tempComboValue = 6;
                }
                comboScore += _tempComboValue;
            }
            PlayerScore.GetExtraScores(firstScore + comboScore);
        }
        AppFacade.Instance.GetDataManager().CurrentActivityData.PlayerIncreaseActivityProgress(ActivityEnum.Combo, _comboNum - 2);
        ReportDataManager.Combo(_comboNum);
    }

    public bool IsComboStatus()
    {
       return isComboStatus;
    }

    public void BreakCombo()
    {
        isComboStatus = false;
        _comboNum = 0;
        _comboBGEffect.ShowComboBGEffect(false, 0);
    }
}
