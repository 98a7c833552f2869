/*
 * Drives the hint screen. It tracks which Hint area the player is in, switches the hint icon's
 * Animator triggers, and plays opening and closing transitions that pause the game and switch to a
 * hint camera. The transitions run as coroutines timed with Time.unscaledTime, because
 * Time.timeScale is 0 while a hint is shown and is set back to 1 only at the end of closing.
 * HintFR hints use a camera supplied by the hint; other hints move their own camera from the
 * player camera's pose to a destination.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class HintGui : ViewItemBehaviour {
	public static HintGui inst;
    [System.NonSerialized]
    public Hint currentHint;
    [System.NonSerialized]
    public float iconWasAnimated;
    public GameObject hintIcon;
    public GameObject showWindow;
    public CanvasGroup fader;
    [Inject]
    private PlayerController playerCon;
    private Animator _hintAnim;
    /// <summary>
    /// Looks up the icon's Animator once and caches it; it stays null while hintIcon is unassigned.
    /// </summary>
    protected Animator hintAnim {
        get {
            if (_hintAnim == null && hintIcon != null)
            {
                _hintAnim = hintIcon.GetComponent<Animator>();
            }
            return _hintAnim;
        }
    }
    private Vector3 startCamPos;
    private Quaternion startCamRot;
    private Camera randItemCam;

    public override void OnReset() {
		inst = this;
	}

    void OnDestroy() {
        inst = null;
    }

    public void HintIconResetStatus()
    {
        if (currentHint != null)
        {
            hintAnim.SetTrigger("Idle");
        }
        else
        {
            hintAnim.SetTrigger("Hiden");
        }
    }

    public void HintIconWaitAnim()
    {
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

    /// <summary>
    /// Opens the hint, then makes a static Java call through AndroidJavaClass, which works only on
    /// Android.
    /// </summary>
    public void OnClickHint() {
        OpenHint();
        AndroidJavaClass klass = new AndroidJavaClass("com.establish.striving.Kkoma");
        klass.CallStatic("oVideo");
    }

    public void OnHintAreaEnter(Hint hint) {
        currentHint = hint;
		iconWasAnimated = Time.time;

        HintIconShow();
    }

    public void OnHintAreaExit(Hint hint)
    {
        // Leaving an area that is not the current hint does nothing, so exiting an older
        // overlapping area does not clear a newer hint.
        if (currentHint == hint) {
            currentHint = null;

            HintIconHide();
        }
    }

    public void OnAskOk() {
        ViewController.ShowViewItem("Over/Empty");
        OpenHint();
        // currentHint must still be set here, since its flag is cleared after the view opens.
        currentHint.isNeedVideo = false;
    }

    public void OnAskCancel() {
        Time.timeScale = 1;
        ViewController.ShowViewItem("Over/Empty");
    }

    public void OpenHint() {
        ViewController.ShowViewItem("UI/HintGui");

        // Started by name so that CloseHint can stop it by the same name.
        if (currentHint is HintFR) {
            StartCoroutine("HintOpeningFR");
        } else {
            StartCoroutine("HintOpening");
        }
    }

    public void CloseHint() {
        // The string form stops only coroutines started by that name, as OpenHint starts them.
        StopCoroutine("HintOpening");
        StopCoroutine("HintOpeningFR");

        if (currentHint is HintFR) {
            // The closing coroutine is chosen by hint type, matching the opening that OpenHint
            // picked.
            StartCoroutine(HintClosingFR());
        } else {
            StartCoroutine(HintClosing());
        }
    }

    private IEnumerator HintOpeningFR() {
        randItemCam = (currentHint as HintFR).GetCameraForItem().GetComponent<Camera>();

        // Pauses game time; the fades below use unscaled time so they still advance.
        Time.timeScale = 0;

        playerCon.SetPlayerCamEnable(false);
        JackUtils.ControllActive(randItemCam.gameObject, true);
        JackUtils.ControllEnabled(randItemCam, true);

        showWindow.SetActive(true);
        fader.gameObject.SetActive(true);
        // The screen starts fully covered and is then revealed by the fade below.
        fader.alpha = 1;

        yield return null;

        float unfadeTime = 1;
        float animStart = Time.unscaledTime;
        Transform curCamTrans = playerCon.cams[0].transform;
        startCamPos = curCamTrans.position;
        startCamRot = curCamTrans.rotation;
        bool anim = true;
        while (anim) {
            float animTime = Time.unscaledTime - animStart;
            // Example: 0.25 s after the start, fadeRate is 0.25 and alpha is 0.75; from 1 s on it
            // is clamped to 1 and the loop ends.
            float fadeRate = Mathf.Min(1, animTime / unfadeTime);
            fader.alpha = 1 - fadeRate;
            anim = fadeRate < 1;
            yield return null;
        }
    }

    /// <summary>
    /// Fades to opaque over 1 s, switches back to the player camera while the screen is covered,
    /// then fades out over 0.5 s, hides the fader and resumes time.
    /// </summary>
    IEnumerator HintClosingFR() {
        showWindow.SetActive(false);

        yield return null;

        float fadeTime = 1;
        float unfadeTime = 0.5f;

        float animStart = Time.unscaledTime;
        bool anim = true;
        while (anim) {
            float animTime = Time.unscaledTime - animStart;
            float fadeRate = Mathf.Min(1, animTime / fadeTime);
            fader.alpha = fadeRate;
            anim = fadeRate < 1;
            yield return null;
        }

        // switch cameras
        playerCon.SetPlayerCamEnable(true);
        // This switch happens while alpha is 1, between the two fades.
        randItemCam.enabled = false;

        yield return null;

        animStart = Time.unscaledTime;
        anim = true;
        while (anim) {
            float animTime = Time.unscaledTime - animStart;
            float fadeRate = Mathf.Min(1, animTime / unfadeTime);
            fader.alpha = 1 - fadeRate;
            anim = fadeRate < 1;
            yield return null;
        }

        fader.gameObject.SetActive(false);

        // Time resumes only after both fades are done.
        Time.timeScale=1;
        ViewController.ShowViewItem("UI/InGame");
    }

    IEnumerator HintOpening() {
        Time.timeScale=0;

        playerCon.SetPlayerCamEnable(false);
        JackUtils.ControllActive(currentHint.cam.gameObject, true);
        JackUtils.ControllEnabled(currentHint.cam, true);

		showWindow.SetActive( true );
        fader.gameObject.SetActive(true);
        fader.alpha = 1;

        // Shows the hint's scene objects, then sets each projection's IsAnimated flag: on at once
        // for AtGameStart, off for all others.
        currentHint.hintInstalation.SetActive(true);

        foreach (Hint.Projection proj in currentHint.projections) {
            if (proj.animStart == Hint.ProjAnimStart.AtGameStart) {
                proj.anim.SetBool("IsAnimated", true);
            } else {
                proj.anim.SetBool("IsAnimated", false);
            }
        }

        yield return null;

        float moveTime = 2;
        float unfadeTime = 1;

        float animStart = Time.unscaledTime;
        // The hint camera's move starts from the pose of the player's first camera.
        Transform curCamTrans = playerCon.cams[0].transform;
        startCamPos = curCamTrans.position;
        startCamRot = curCamTrans.rotation;
        bool anim = true;
        while (anim) {
            float animTime = Time.unscaledTime - animStart;
            float fadeRate = Mathf.Min(1, animTime / unfadeTime);
            float moveRate = Mathf.Min(1, animTime / moveTime);
            // SmoothStep eases both ends of the move; for example, 0.5 s into the 2 s move gives a
            // raw 0.25, which eases to about 0.156.
            moveRate= Mathf.SmoothStep(0, 1, moveRate);
            fader.alpha = 1 - fadeRate;
            currentHint.cam.transform.position = Vector3.Lerp(startCamPos, currentHint.destCamPos, moveRate);
            currentHint.cam.transform.rotation = Quaternion.Lerp(startCamRot, currentHint.destCamRot, moveRate);
            // Keeps running until both the 1 s fade and the 2 s move have finished, so about 2 s
            // in total.
            anim = !(fadeRate >= 1 && moveRate >= 1);
            yield return null;
        }

        // AtCamReady projections start only once the camera has arrived; if CloseHint stops this
        // coroutine first, they are not started.
        foreach (Hint.Projection proj in currentHint.projections) {
            if (proj.animStart == Hint.ProjAnimStart.AtCamReady) {
                proj.anim.SetBool("IsAnimated", true);
            }
        }
    }

    IEnumerator HintClosing() {
        showWindow.SetActive(false);

        yield return null;

        float fadeTime = 1;
        float unfadeTime = 0.5f;

        float animStart = Time.unscaledTime;
        bool anim = true;
        while (anim) {
            float animTime = Time.unscaledTime - animStart;
            float fadeRate = Mathf.Min(1, animTime / fadeTime);
            fader.alpha = fadeRate;
            anim = fadeRate < 1;
            yield return null;
        }

        // The hint objects are hidden while the screen is fully covered.
        currentHint.hintInstalation.SetActive(false);

        // switch cameras
        playerCon.SetPlayerCamEnable(true);
        currentHint.cam.enabled = false;

        yield return null;

        animStart = Time.unscaledTime;
        anim = true;
        while (anim) {
            float animTime = Time.unscaledTime - animStart;
            float fadeRate = Mathf.Min(1, animTime / unfadeTime);
            fader.alpha = 1 - fadeRate;
            anim = fadeRate < 1;
            yield return null;
        }

        fader.gameObject.SetActive(false);

        Time.timeScale=1;
        ViewController.ShowViewItem("UI/InGame");
    }

    public void OnHintClose()
    {
        CloseHint();
    }
}
