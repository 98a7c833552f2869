/*
 * Wraps a Text component and, in Awake, registers itself as the static
 * SubtitlesManager.Controller, so the last one to wake up receives the subtitle text.
 */
namespace Controllers
{
    using Managers;
    using UnityEngine;
    using UnityEngine.UI;

    public class SubtitlesController : MonoBehaviour
    {
        protected Text _text;
        public string Text
        {
            get { return _text.text; }
            set { _text.text = value; }
        }

        private void Awake()
        {
            _text = GetComponent<Text>();
            SubtitlesManager.Controller = this;
        }
    }
}
