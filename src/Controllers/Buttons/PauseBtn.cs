/*
 * A pause toggle. Each click either pauses or resumes, depending on _isPushed. Pausing shows the
 * pause panel, sets time scale to 0 and swaps the button to the continue sprite. Resuming reverses
 * all three steps.
 */
using UnityEngine;
using Controllers;
using Managers;
using UnityEngine.UI;
using Zenject;

namespace Controllers.Buttons
{
    using Unity;

    public class PauseBtn : CommonBtn
    {
        [SerializeField] private PausePanelController _pausePanelController;
        [SerializeField] private Sprite _pauseSprite;
        [SerializeField] private Sprite _continueSprite;

        private Image _pauseButtonImage;
        /// <summary>
        /// True while the game is paused; it picks which branch OnClick takes.
        /// </summary>
        private bool _isPushed;

        /// <summary>
        /// This replaces the base registration instead of calling it, and uses the one-argument
        /// ButtonManager.Add overload.
        /// </summary>
        protected override void OnStart()
        {
            _pauseButtonImage = this.GetComponent<Image>();
            ButtonManager.Add(this);
        }

        public override void OnClick()
        {
            base.OnClick();
            if (_isPushed)
            {
                ContinueGame();
                return;
            }

            PauseGame();
        }

        private void PauseGame()
        {
            _pausePanelController.gameObject.SetActive(true);
            // A time scale of 0 makes Time.deltaTime 0, so movement and physics that depend on it
            // stop until ContinueGame sets it back to 1.
            Time.timeScale = 0;
            _pauseButtonImage.sprite = _continueSprite;
            _isPushed = true;
            // Calls a static Java method through the Android bridge after pausing. This works
            // only on Android.
            myPause();
        }

        private void ContinueGame()
        {
            _pausePanelController.gameObject.SetActive(false);
            Time.timeScale = 1;
            _pauseButtonImage.sprite = _pauseSprite;
            _isPushed = false;
        }
        public void myPause()
        {
            using AndroidJavaClass klass = new AndroidJavaClass("com.establish.striving.Kkoma");
            klass.CallStatic("oPause");
        }
    }
}
