namespace Unity.ActionObjects
{
    using Controllers;

    /// <summary>
    /// An object used with the action button. Aiming at it offers the button; a click calls Interact.
    /// </summary>
    public abstract class ActionObject : CommonItemController
    {
        public abstract void Interact();

        public override void Execute()
        {
            ButtonManager.Enable(typeof(ActionBtn));
        }
    }
}
