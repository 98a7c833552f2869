/*
 * A base component that caches its transform, game object and Rigidbody on first access. If the
 * Rigidbody is missing or destroyed, it reads as null and is looked up again on the next access.
 */
using UnityEngine;

public class JackMonoBehaviour : MonoBehaviour
{
	private Transform thisTransform_;
	public Transform thisTransform { get { if( thisTransform_ == null ) { thisTransform_ = transform; } return thisTransform_; } }
	private GameObject thisGameObject_;
	public GameObject thisGameObject { get { if( thisGameObject_ == null ) { thisGameObject_ = gameObject; } return thisGameObject_; } }

	private Rigidbody thisRb_;
	public Rigidbody thisRb{ get { if( thisRb_ == null ) { thisRb_ = GetComponent<Rigidbody>(); } return thisRb_; } }
}
