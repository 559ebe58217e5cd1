/*
 * Forwards Unity's trigger-stay and collision-stay messages, together with this GameObject, to
 * delegates that can be assigned; FDGameController assigns them on the ball. Stay messages repeat
 * each physics step while contact lasts, so handlers may run many times for one contact.
 */
using UnityEngine;

public class FDObject : MonoBehaviour {
	public TriggerDelegate triggerDelegate;
	public CollisionDelegate collisionDelegate;
	
	public delegate void TriggerDelegate(GameObject go, Collider c);
	public delegate void CollisionDelegate(GameObject go, Collision c);

	void Start() {}

	void Update() {}

	protected internal virtual void OnTriggerStay(Collider collision) {
		if (triggerDelegate != null) {
				triggerDelegate(gameObject, collision);
		}
	}

	protected internal virtual void OnCollisionStay(Collision collision) {
		if (collisionDelegate != null) {
				collisionDelegate(gameObject, collision);
		}
	}
}
