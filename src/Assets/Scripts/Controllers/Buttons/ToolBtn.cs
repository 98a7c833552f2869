/*
 * Toggles a sensitivity panel from a button. Awake requires the panel to be assigned, PostEnable
 * hides the panel, and each click flips the panel between shown and hidden.
 */
using Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.Controllers.Buttons
{
    public class ToolBtn : CommonBtn
    {
        [SerializeField] PanelSensetivityController panelSensetivity;

        void Awake()
        {
            if (panelSensetivity == null)
            {
                throw new UnityException("Panel Sensetivity should be initialized");
            }
        }

        protected override void PostEnable()
        {
            panelSensetivity.Disable();
        }

        override public void OnClick()
        {
            // IsActive reads the panel object's own active flag, so a second click hides what the
            // first showed.
            if (panelSensetivity.IsActive)
            {
                panelSensetivity.Disable();
            }
            else
            {
                panelSensetivity.Enable();
            }
        }  
    }
}
