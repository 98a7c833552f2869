namespace Unity.ActionObjects
{
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;

    /// <summary>
    /// Uses the action object in aim, or throws the held item when there is none. The icon shows
    /// which of the two a click does.
    /// </summary>
    public class ActionBtn : CommonBtn
    {
        [Inject] private PlayerController _playerController;

        public Sprite useAction, throwAction;

        private Image _image;

        /// <summary>
        /// Called every physics step, possibly before Start, so the Image is fetched here.
        /// </summary>
        public void SetIcon(Sprite icon)
        {
            if (_image == null)
                _image = GetComponent<Image>();
            _image.sprite = icon;
        }

        protected override void OnStart()
        {
            base.OnStart();
            Disable();
        }

        public override void OnClick()
        {
            if (!_playerController.Interact())
                _playerController.ThrowItem();
        }
    }
}
