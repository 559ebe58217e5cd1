/*
 * Registers itself on Awake so FDGameController can set it to the current level number.
 */
using UnityEngine;

public class FDLevelText : MonoBehaviour {
	
	public tk2dTextMesh text;

	void Awake() {
		FDListenerManager.InvokeGO(gameObject);
	}

	public void SetLevel(string level) {
		text.text = level;
		text.Commit();
	}
}
