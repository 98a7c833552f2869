/*
 * An item whose presence is toggled by activating or deactivating its GameObject.
 */
namespace Controllers
{
    using UnityEngine;

    public class WireController : CommonItemController
    {
        public void Disable()
        {
            gameObject.SetActive(false);
        }
        
        public void Enable()
        {
            gameObject.SetActive(true);
        }
    }
}
