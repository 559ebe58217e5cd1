/*
 * Checks each frame: turns its collider off during the end-level screen and back on for every
 * other screen status.
 */
using UnityEngine;

public class FDWheelMain : MonoBehaviour {
	void Update() {
		if(FDApp.ScreenStatus == FDApp.Status.EndLevelScreen) {
			gameObject.collider.enabled = false;
		} else {
			if(!gameObject.collider.enabled) {
				gameObject.collider.enabled = true;
			}
		}
	}
}
