/*
 * Forwards global skill events to the three hint buttons and decides which of them appear. Start
 * subscribes one handler per half-price, remaining-count and hide event, and each hint handler
 * only tells the matching hint component to refresh itself from the shared skill data. OnDestroy
 * removes the same subscriptions. InitStatus is not called from this component itself.
 */
using UnityEngine;

public class SkillManager : MonoBehaviour
{
    public NormalHint _normalHint;
    public SpecificHint _specificHint;
    public MultiHint _multiHint;
    public GameObject BackSkill;

    private void Start()
    {
         EventUtil.EventDispatcher.AddEventListener(GlobalEvents.AddHintHalfTime, OnAddHintHalfTime);
         EventUtil.EventDispatcher.AddEventListener(GlobalEvents.AddSpecificHintHalfTime, OnSpecificHintHalfTime);
         EventUtil.EventDispatcher.AddEventListener(GlobalEvents.AddMultiHintHalfTime, OnMultiHintHalfTime);
         EventUtil.EventDispatcher.AddEventListener(GlobalEvents.AddNormalHintCount, OnAddNormalHintCount);
         EventUtil.EventDispatcher.AddEventListener(GlobalEvents.AddSpecificHintCount, OnAddSpecificHintCount);
         EventUtil.EventDispatcher.AddEventListener(GlobalEvents.AddMultiHintCount, OnAddMultiHintCount);
         EventUtil.EventDispatcher.AddEventListener<bool>(GlobalEvents.HideSkills, HideSkills);
    }

    /// <summary>
    /// Each listener added in Start is removed here with the same event and delegate. A listener
    /// added above needs a matching removal here, or the dispatcher keeps calling into a destroyed
    /// object.
    /// </summary>
    private void OnDestroy()
    {
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.AddHintHalfTime, OnAddHintHalfTime);
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.AddSpecificHintHalfTime, OnSpecificHintHalfTime);
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.AddMultiHintHalfTime, OnMultiHintHalfTime);
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.AddNormalHintCount, OnAddNormalHintCount);
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.AddSpecificHintCount, OnAddSpecificHintCount);
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.AddMultiHintCount, OnAddMultiHintCount);
        EventUtil.EventDispatcher.RemoveEventListener<bool>(GlobalEvents.HideSkills, HideSkills);
    }

    public void InitStatus()
    {
      _normalHint.InitStatus();
      // The specific and multi hints unlock only past absolute unlock level 3. At level 4 both are
      // initialised; at level 3 or below their objects are deactivated instead.
      if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel > 3)
      {
            _specificHint.InitStatus();
            _multiHint.InitStatus();
      }else
      {
            _specificHint.gameObject.SetActive(false);
            _multiHint.gameObject.SetActive(false);
      }
   }

   private void OnAddHintHalfTime()
   {
       _normalHint.CheckHintHalfStatus();
   }

   private void OnSpecificHintHalfTime()
   {
       _specificHint.CheckHintHalfStatus();
   }

   private void OnMultiHintHalfTime()
   {
       _multiHint.CheckHintHalfStatus();
   }
   
   private void OnAddNormalHintCount()
   {
       _normalHint.CheckRemainCount();
   }

   private void OnAddSpecificHintCount()
   {
       _specificHint.CheckRemainCount();
   }

   private void OnAddMultiHintCount()
   {
       _multiHint.CheckRemainCount();
   }

    /// <summary>
    /// The flag goes straight to SetActive, so true shows the back-skill object and false hides it.
    /// </summary>
    private void HideSkills(bool showOrDisable)
    {
        BackSkill.SetActive(showOrDisable);
    }
    
}
