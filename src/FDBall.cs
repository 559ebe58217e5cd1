/*
 * The player ball. SetActive toggles physics, rendering, the collider, the first child's renderer
 * and the particles together, and FixedUpdate keeps the rigidbody awake so the stay callbacks
 * forwarded by FDObject keep firing.
 */
using UnityEngine;

public class FDBall : FDObject {

	public void SetActive(bool b) {
		if (b) {
			rigidbody.isKinematic  = false; 
			// Velocities are zeroed so a reused ball starts the level at rest.
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.velocity = Vector3.zero; 
			renderer.enabled = true;
			rigidbody.collider.enabled = true;
			transform.GetChild(0).renderer.enabled = true;
			particleSystem.Play();

		} else {
			renderer.enabled = false;
			particleSystem.Clear();
			particleSystem.Stop();
			transform.GetChild(0).renderer.enabled = false;
			rigidbody.isKinematic  = true; 
			rigidbody.collider.enabled = false;
		}
	}

	void FixedUpdate() {
		if (rigidbody.IsSleeping()) {
			rigidbody.WakeUp();
		}
	}
}
