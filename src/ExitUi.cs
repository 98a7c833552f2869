/*
 * Pause dialog that freezes game time while shown and restores it when hidden or when leaving for
 * the main menu.
 */
using Controllers;
using Misc;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

public class ExitUi : ViewItemBehaviour
{

    public static ExitUi inst;
    
    public override void OnReset()
    {
        inst = this;
    }

    public override void OnShow()
    {
        Time.timeScale = 0;
    }

    public override void OnHide()
    {
        Time.timeScale = 1;
    }

    public void GotoMainMenu()
    {
        // Time scale carries across scene loads, so it is reset before build index 0 loads.
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }
}
