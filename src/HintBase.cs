/*
 * Shared base for the hint buttons, holding the UI objects both hint kinds toggle; subclasses
 * override InitStatus and CheckHintHalf.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HintBase : SkillBase
{
    public HintHalfComp _hintHalfComp;
    public Text _remainCount;
    public GameObject _skillCountObject;
    public GameObject _coinsObject;

    public virtual void InitStatus()
    {
            
    }

    public virtual TimeSpan CheckHintHalf()
    {
        return new TimeSpan();
    }
    
}
