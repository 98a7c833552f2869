/*
 * An abstract base for items. It provides the injected ButtonManager and the player's hands, and
 * Execute is an empty hook that subclasses may override.
 */
namespace Controllers
{
    using Managers;
    using UnityEngine;
    using Unity;
    using Zenject;

    public abstract class CommonItemController : MonoBehaviour
    {
        [Inject] protected ButtonManager ButtonManager { get; }
        [Inject] protected HandsController PlayerHands { get; }

        public virtual void Execute()
        {
            
        }
    }
}
