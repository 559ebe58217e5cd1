/*
 * Debug helper. While Menu or Space is held, each frame logs managed memory after a forced
 * collection, the number of loaded textures, and those with Atlas in their name.
 */
using UnityEngine;

public class TestScript : MonoBehaviour {

	public TestScript() {}
	
	private void GetLog() {
		Debug.Log (System.GC.GetTotalMemory(true));
		Texture[] res = (Texture[]) Resources.FindObjectsOfTypeAll(typeof(Texture));
		Debug.Log("Texture used: "+res.Length+" -----------");
		foreach (Texture obj in res) {
			if(obj.name.Contains("Atlas")) {
				Debug.Log (obj);
			}
		}
		Debug.Log ("-----------");
	}
	
	public void Update() {
		if( Input.GetKey(  KeyCode.Menu ) || Input.GetKey(  KeyCode.Space)) {
			GetLog();
		}
	}
}
