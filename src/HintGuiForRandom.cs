/*
 * Tracks which HintForRandom area the player is in and drives the hint icon through Animator
 * triggers. Clicking the icon pauses time and shows either a video-ask overlay or the UI/HintGuiFR
 * view. Only the first instance to reset becomes inst, and only that same instance clears it when
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintGuiForRandom : ViewItemBehaviour {
	public static HintGuiForRandom inst;
	public GameObject hintIcon;
    [System.NonSerialized]
    public HintForRandom currentHint;
    [System.NonSerialized]
    public float iconWasAnimated;

    private Animator _hintAnim;
    protected Animator hintAnim {
        get {
            if (_hintAnim == null && hintIcon != null) {
                _hintAnim = hintIcon.GetComponent<Animator>();
            }
            return _hintAnim;
        }
    }

    public override void OnReset() {
        if (inst == null) {
			inst = this;
		}
	}

    void OnDestroy() {
        if (inst == this) {
            inst = null;
        }
    }

    public void HintIconResetStatus() {
        if (currentHint != null) {
            hintAnim.SetTrigger("Idle");
        } else {
            hintAnim.SetTrigger("Hiden");
        }
    }

    public void HintIconWaitAnim() {
        hintAnim.SetTrigger("WaitAnim");
    }

    public void HintIconShow()
    {
        hintAnim.SetTrigger("Show");
    }

    public void HintIconHide()
    {
        hintAnim.SetTrigger("Hide");
    }

    public override void OnShow() {
    }

    public override void OnHide() {
    }

    public void OnHintAreaEnter(HintForRandom hint) {
        currentHint = hint;
		iconWasAnimated = Time.time;

        HintIconShow();
    }

    public void OnHintAreaExit(HintForRandom hint) {
        // Only the current hint's exit clears it, so leaving an older overlapping area has no
        // effect.
        if (currentHint == hint) {
            currentHint = null;

            HintIconHide();
        }
    }

    public void OnClickHint() {
        if (currentHint != null) {
            Time.timeScale = 0;
            // The video ask appears only when both the hint and MonetizeLogic require a video;
            // otherwise the hint opens at once. Time stays paused in both cases.
            if (currentHint.isNeedVideo && MonetizeLogic.inst.IsNeedVideoForHints()) {
                ViewController.ShowViewItem("Over/HintVideoAsk");
            } else {
                OpenHint();
            }
        }
    }

    public void OpenHint() {
        ViewController.ShowViewItem("UI/HintGuiFR");
    }

    public void CloseHint() {
        StopCoroutine("HintOpening");
    }

    void Update() {
    }
}
