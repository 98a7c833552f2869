using UnityEngine;

/// <summary>
/// Points AnimConfirmation at another object, when the animator sits on a child of the receiver.
/// </summary>
public class TransferTo : MonoBehaviour
{
    [SerializeField] private GameObject _target;

    public GameObject GetTransferObject()
    {
        return _target;
    }
}
