/*
 * On Start, takes its Text component, registers itself as the static subtitle target and shows the
 * localized text for the configured key.
 */
using Controllers;
using Managers;
using UnityEngine;
using UnityEngine.UI;

namespace DefaultNamespace
{
    public class ComicsSubtitlesController : SubtitlesController
    {
        [SerializeField] private string _comicsKey;

        private void Start()
        {
            _text = GetComponent<Text>();
            SubtitlesManager.Controller = this;
            SubtitlesManager.ShowText(_comicsKey);            
        }
    }
}
