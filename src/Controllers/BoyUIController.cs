/*
 * Shows this object's Image only when the global persisted context holds true under "isBoyFree". A
 * missing or false value hides it, and EnableUIImage can show it later.
 */
using Managers;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Controllers
{
    public class BoyUIController : MonoBehaviour
    {
        [Inject(Id = "GlobalPersistManager")] private IPersistManager _globalPersistManager;
        private Image _image;

        private void Awake()
        {
            _image = GetComponent<Image>();

            var saved = _globalPersistManager.GetSceneContext("isBoyFree");
            
            if (saved != null && (bool) saved)
            {
                EnableUIImage();
                return;
            }

            _image.enabled = false;
        }

        public void EnableUIImage()
        {
            _image.enabled = true;
        }


    }
}
