/*
 * Parents the first Item-tagged object that collides with this stand to the stand, and then
 * attaches no more objects.
 */
using UnityEngine;

public class NigthStandAttach : MonoBehaviour
{
    private bool toAttachItems = true;
    void OnCollisionEnter(Collision other)
    {
        if(toAttachItems)
        if (other.collider.CompareTag("Item"))
        {
            other.transform.parent = transform;
            toAttachItems = false;
        }
    }

}
