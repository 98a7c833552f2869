using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen joystick. A drag moves the knob offset, held within _radius pixels; releasing
/// centres it.
/// </summary>
public class MovingController : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    [SerializeField] private float _radius;

    private Vector2 _offset;

    /// <summary>
    /// The axes are negated, because PlayerController.MovePlayer negates them again.
    /// </summary>
    public float GetHorizontal()
    {
        return -_offset.x / _radius;
    }

    public float GetVertical()
    {
        return -_offset.y / _radius;
    }

    public void OnDrag(PointerEventData eventData)
    {
        _offset = Vector2.ClampMagnitude(_offset + eventData.delta, _radius);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        ResetJoystick();
    }

    public void ResetJoystick()
    {
        _offset = Vector2.zero;
    }
}
