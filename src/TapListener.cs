/*
 * When a press lands inside this object's collider bounds, fires FDListenerManager's event for it.
 * The press is mapped into the world through the camera tagged OTHER_TAG.
 */
using System;
using UnityEngine;

public class TapListener : MonoBehaviour
{
	private Camera otherCamera;

	private void Start()
	{
		this.otherCamera = GameObject.FindGameObjectWithTag(FDConstants.OTHER_TAG).camera;
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 position = this.otherCamera.ScreenToWorldPoint(Input.mousePosition);
			// z is set to the bounds centre so only x and y decide the hit.
			position.z = transform.collider.bounds.center.z;
			if (transform.collider.bounds.Contains(position))
			{
				FDListenerManager.InvokeEvent(gameObject);
			}
		}
	}
}
