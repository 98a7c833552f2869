namespace Unity.ActionObjects
{
    using UnityEngine;

    /// <summary>
    /// An object knocked down by the action button. Its fall animation confirms "Dropped" through
    /// AnimConfirmation.
    /// </summary>
    public class AnimFallObject : ActionObject, IAnimConfirmable
    {
        [SerializeField] private Animator _animator;
        [SerializeField] private AnimationClip _fallClip;

        public bool isDropped;

        private bool _isFalling;

        public override void Interact()
        {
            if (_isFalling)
                return;
            _isFalling = true;
            _animator.Play(_fallClip.name);
        }

        public void AnimConfirm(AnimConfirmation.SendMessInfo info)
        {
            if (info.evName == "Dropped")
                isDropped = true;
        }
    }
}
