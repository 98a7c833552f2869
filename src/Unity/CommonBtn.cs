/*
 * The base class for UI buttons. Start hooks the Button component's onClick to the virtual
 * OnClick, then calls OnStart, which by default registers the button with the injected
 * ButtonManager using Add(this, false). Enable activates the GameObject and then calls the
 * PostEnable hook. Disable only deactivates it.
 */
namespace Unity
{
    using Managers;
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;

    public abstract class CommonBtn: MonoBehaviour
    {
        [Inject]
        private ButtonManager _buttonManager;
        public ButtonManager ButtonManager
        {
            get { return _buttonManager; }
        }
        
        private Button _button;

        private void Start ()
        {
            // Start needs a Button on the same object and runs only once the object is first
            // active. Buttons that hide themselves in OnStart must therefore start active.
            _button = GetComponent<Button> ();
            _button.onClick.AddListener (OnClick);
            OnStart ();
        }

        public virtual void OnClick()
        {
            
        }
		
        public void Enable()
        {
            gameObject.SetActive(true);
            PostEnable();
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }

        protected virtual void OnStart ()
        {
            // Subclasses that override OnStart without calling base skip this registration.
            _buttonManager.Add(this, false);
        }

        protected virtual void PostEnable()
        {
            
        }
    }
}
