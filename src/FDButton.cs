/*
 * Hooks a tk2d button up to its scene at wake-up. Unless workAlways is set, it turns the button's
 * collider off while the end-level, options or authors screen shows, and back on otherwise.
 */
using UnityEngine;

public class FDButton : MonoBehaviour {

	public tk2dButton button;
	public string cameraName;
	public bool workAlways;

	void Awake() {
		// A button with no target defaults to the object named GameController.
		if(button.targetObject == null) {
			button.targetObject = GameObject.Find("GameController");
		}
		
		if(!string.IsNullOrEmpty(cameraName)) {
			// cameraName is looked up as a tag, not as an object name.
			button.viewCamera = GameObject.FindGameObjectWithTag(cameraName).camera;
		}
	}

	void Update() {
		if(!workAlways) {
			if(FDApp.ScreenStatus == FDApp.Status.EndLevelScreen || FDApp.ScreenStatus == FDApp.Status.Options || FDApp.ScreenStatus == FDApp.Status.Authors) {
				if(gameObject.collider.enabled) {
					gameObject.collider.enabled = false;
				}
			} else {
				if(!gameObject.collider.enabled) {
					gameObject.collider.enabled = true;
				}
			}
		}
	}
}
