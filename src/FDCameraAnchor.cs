/*
 * At wake-up, binds the tk2d anchor to the tk2dCamera on the object tagged cameraName.
 */
using UnityEngine;

public class FDCameraAnchor : MonoBehaviour {

	public tk2dCameraAnchor anchor;
	public string cameraName;
	
	void Awake() {
		anchor.tk2dCamera = GameObject.FindGameObjectWithTag(cameraName).GetComponent<tk2dCamera>();
	}

}
