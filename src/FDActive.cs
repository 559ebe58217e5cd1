/*
 * Deactivates every listed GameObject, with its children, when this component awakes.
 */
using UnityEngine;

public class FDActive : MonoBehaviour {
	public GameObject[] goes;

	void Awake() {
		foreach (GameObject go in goes) {
			go.SetActiveRecursively(false);
		}
	}
}
