/*
 * Base popup behaviour shared by the game's dialogs, plus two payload types handed to them. Start
 * points the Canvas at the main camera and fills localized texts. Show activates the object and
 * plays the "show" trigger. Close plays the "hide" trigger and waits the hiding clip's length
 * before DoClose, which destroys the object or, for a static dialog, deactivates it for reuse.
 * While the hide plays, StaticUI.isDialogInClosing stays true. DialogData fills one field group
 * per constructor, and DialogParams is a keyed bag of typed extras that is filled by chained put
 * calls.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Dialog : MonoBehaviour
{
    /// <summary>
    /// Starts as a zero-coin DialogData, so code reading it before SetData gets an object rather
    /// than null.
    /// </summary>
    public DialogData dialogData = new DialogData (0);
    [Header ("Dialog基类数据")]
    public MultiLanguage[] multiLanguage;
    public Animator anim;
    /// <summary>
    /// The length of this clip sets the delay before DoClose. If it is null, the dialog closes at
    /// once even when an animator is set.
    /// </summary>
    public AnimationClip hidingAnimation;
    public DialogType dialogType;
    /// <summary>
    /// When true, DoClose deactivates the object instead of destroying it, so the same instance can
    /// be shown again.
    /// </summary>
    public bool isStatic;

    public System.Action<Dialog> onDialogOpened;
    public System.Action<Dialog> onDialogClosed;

    /// <summary>
    /// isShowing blocks a second Close and gates the Escape key. isAnimPlaying blocks Escape during
    /// the first half second after Show.
    /// </summary>
    private bool isShowing;
    private bool isAnimPlaying;
    protected DialogParams dialogParams;

    private AnimatorStateInfo info;

    /// <summary>
    /// Only the Escape handling in Update checks this flag. A direct call to Close or CloseButton
    /// ignores it.
    /// </summary>
    public bool canClose = true;

    protected virtual void Awake () {
    }

    protected virtual void Start () {
        // Assumes a Canvas component on the same object. The camera is assigned only when a main
        // camera exists.
        if (Camera.main) {
            GetComponent<Canvas> ().worldCamera = Camera.main;
        }
        // Each entry gets the text for its key once, when the dialog starts.
        for (int i = 0; i < multiLanguage.Length; i++) {
            multiLanguage[i]._Text.text = Language.Get (multiLanguage[i].key);
        }
    }
    public void SetData (DialogData dialogData) {
        this.dialogData = dialogData;
    }

    public void SetParam (DialogParams param) {
        dialogParams = param;
    }

    public virtual void RefreshData () {

    }

    protected virtual void Update () {
        // All four checks must pass: Escape pressed this frame, closing allowed, currently shown,
        // and not inside the opening window.
        if (Input.GetKeyDown (KeyCode.Escape) && canClose && isShowing && !isAnimPlaying) {
            Close ();
        }
    }

    public virtual void ReActive () {

    }

    protected virtual void Leave () {

    }

    public virtual void Show () {
        // The object is activated before ReActive and the animator trigger, so overrides and the
        // Animator work on an active object.
        gameObject.SetActive (true);
        ReActive ();

        isShowing = true;

        if (anim != null) {
            isAnimPlaying = true;
            anim.SetTrigger ("show");

            // This fixed 0.5 second window is how long Escape stays blocked, whatever the length
            // of the show animation.
            Timer.Schedule (this, 0.5f, () => {
                isAnimPlaying = false;
            });
        }
        if (onDialogOpened != null) {
            onDialogOpened (this);
        }
        Sound.instance.Play (Sound.Others.PanelShow);
    }

    public virtual void Close () {
        // A second call before the dialog is shown again returns here, so the hide, callback and
        // sound do not repeat.
        if (!isShowing)
            return;
        isShowing = false;
        // Both an animator and a hiding clip are needed for the delayed close. Otherwise DoClose
        // runs straight away.
        if (anim != null && hidingAnimation != null) {
            // Stays true until the scheduled DoClose clears it.
            MonoSingleton<StaticUI>.Instance.isDialogInClosing = true;
            anim.SetTrigger ("hide");
            Timer.Schedule (this, hidingAnimation.length, DoClose);
        } else {
            DoClose ();
        }

        // Fires when the hide starts, before DoClose has destroyed or deactivated the object.
        if (onDialogClosed != null) {
            onDialogClosed (this);
        }
        Sound.instance.Play (Sound.Others.PanelClose);
    }

    public virtual void CloseButton () {
        Close ();
    }
    protected void DoClose () {
        if (!isStatic) {
            Destroy (gameObject);
        } else {
            Leave ();
            // Resets scale to one, so a reused dialog does not keep a scale left by the hide
            // animation; a dialog without an animator has none to reset.
            if (anim != null)
                anim.transform.localScale = Vector3.one;
            gameObject.SetActive (false);
        }
        // Cleared on both branches, including the immediate path where it was never set.
        MonoSingleton<StaticUI>.Instance.isDialogInClosing = false;
    }

    /// <summary>
    /// Deactivates without animation, callbacks, sound or Leave, and marks the dialog as not
    /// showing.
    /// </summary>
    public void Hide () {
        gameObject.SetActive (false);
        isShowing = false;
    }

    /// <summary>
    /// Checks whether animator layer 0 is in a state named "Idle". A dialog without an animator
    /// always counts as idle.
    /// </summary>
    public bool IsIdle () {
        if (anim != null) {
            info = anim.GetCurrentAnimatorStateInfo (0);
            return info.IsName ("Idle");
        } else {
            return true;
        }
    }

    public bool IsShowing () {
        return isShowing;
    }

    public virtual void OnDialogDestroy () {

    }

    public void PlayButton () {
        Sound.instance.PlayButton (Sound.Button.Default);
    }
}

/// <summary>
/// Each constructor fills one group of fields and leaves the others at their defaults. The reward
/// dictionary and gift list start empty unless a constructor replaces them.
/// </summary>
public class DialogData {
    public int coin;
    public IapItem iapitem;
    public System.Action ondialogclosed;
    public System.Action DialogGoToScene;

    public string RewardDes;
    public int RewardType;
    public System.Collections.Generic.Dictionary<string, int> RewarDictionary = new System.Collections.Generic.Dictionary<string, int> ();

    public string Activitytittle;
    public string Activitydes;

    public List<ActivityGiftData> giftList = new List<ActivityGiftData> ();

    public DialogData (System.Action ondialogclosed, System.Action DialogGoToScene) {
        this.ondialogclosed = ondialogclosed;
        this.DialogGoToScene = DialogGoToScene;
    }

    public DialogData (System.Collections.Generic.Dictionary<string, int> RewarDictionary, string RewardDes, int RewardType, System.Action ondialogclosed) {
        this.RewarDictionary = RewarDictionary;
        this.RewardDes = RewardDes;
        this.RewardType = RewardType;
        this.ondialogclosed = ondialogclosed;
    }

    /// <summary>
    /// This is the overload the Dialog default field uses. The IAP item is optional.
    /// </summary>
    public DialogData (int _coin, IapItem item = null) {
        coin = _coin;
        iapitem = item;
    }
    public DialogData (string tittle, string des) {
        Activitytittle = tittle;
        Activitydes = des;
    }
    public DialogData (List<ActivityGiftData> giftList, string des, System.Action ondialogclosed) {
        this.giftList = giftList;
        this.ondialogclosed = ondialogclosed;
        RewardDes = des;
    }
}

/// <summary>
/// Each value type has its own dictionary, created on the first put of that type.
/// </summary>
public class DialogParams {
    private System.Collections.Generic.Dictionary<string, object> externObject;
    private System.Collections.Generic.Dictionary<string, string> externString;
    private System.Collections.Generic.Dictionary<string, int> externInt;
    private System.Collections.Generic.Dictionary<string, float> externFloat;
    private System.Collections.Generic.Dictionary<string, bool> externBool;

    public DialogParams () { }
    /// <summary>
    /// Uses Dictionary.Add, so putting the same key twice throws ArgumentException. Returning this
    /// allows chains such as new DialogParams().putExtraInt("a", 1).putExtraBool("b", true).
    /// </summary>
    public DialogParams putExtraString (string key, string value) {
        if (externString == null) {
            externString = new System.Collections.Generic.Dictionary<string, string> ();
        }
        externString.Add (key, value);
        return this;
    }

    public DialogParams putExtraObject (string key, object value) {
        if (externObject == null) {
            externObject = new System.Collections.Generic.Dictionary<string, object> ();
        }
        externObject.Add (key, value);
        return this;
    }

    public DialogParams putExtraFloat (string key, float value) {
        if (externFloat == null) {
            externFloat = new System.Collections.Generic.Dictionary<string, float> ();
        }
        externFloat.Add (key, value);
        return this;
    }

    public DialogParams putExtraInt (string key, int value) {
        if (externInt == null) {
            externInt = new System.Collections.Generic.Dictionary<string, int> ();
        }
        externInt.Add (key, value);
        return this;
    }

    public DialogParams putExtraBool (string key, bool value) {
        if (externBool == null) {
            externBool = new System.Collections.Generic.Dictionary<string, bool> ();
        }
        externBool.Add (key, value);
        return this;
    }

    /// <summary>
    /// Returns defValue when no string was ever put or the key is absent. For example,
    /// getExtraString("x", "y") on empty params gives "y". The other getters follow the same
    /// pattern.
    /// </summary>
    public string getExtraString (string key, string defValue = null) {
        if (externString == null || !externString.ContainsKey (key)) {
            return defValue;
        } else {
            return externString[key];
        }
    }

    public int getExtraInt (string key, int defValue = 0) {
        if (externInt == null || !externInt.ContainsKey (key)) {
            return defValue;
        } else {
            return externInt[key];
        }
    }

    public bool getExtraBool (string key, bool defValue = false) {
        if (externBool == null || !externBool.ContainsKey (key)) {
            return defValue;
        } else {
            return externBool[key];
        }
    }

    public float getExtraFloat (string key, float defValue = 0f) {
        if (externFloat == null || !externFloat.ContainsKey (key)) {
            return defValue;
        } else {
            return externFloat[key];
        }
    }

    public object getExtraObject (string key, object defValue = null) {
        if (externObject == null || !externObject.ContainsKey (key)) {
            return defValue;
        } else {
            return externObject[key];
        }
    }
}
