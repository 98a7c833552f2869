/*
 * Hides its panel in Start. PauseBtn shows and hides it afterwards.
 */
namespace Controllers
{
    using UnityEngine;

    public class PausePanelController : MonoBehaviour
    {
        private void Start()
        {
            gameObject.SetActive(false);
        }
    }
}
