namespace Controllers
{
    using Misc;
    using UnityEngine;
    using Zenject;

    /// <summary>
    /// A generic base for creatures. It provides a Zenject-injected model of type TypeModel, a
    /// Location that floor triggers set through ICharacterLocation, a view point, and an Active
    /// flag that toggles the GameObject.
    /// </summary>
    public abstract class CreatureController<TypeModel>: MonoBehaviour, ICharacterLocation
    {
        [Inject]
        public TypeModel Model { get; set; }
        [SerializeField] protected Transform _viewPoint;

        public Location Location { get; set; }
        public Transform ViewPoint { get { return _viewPoint; } }

        public bool Active 
        { 
            get { return gameObject.active; }
            set { gameObject.SetActive(value); }
        }
    }
}
