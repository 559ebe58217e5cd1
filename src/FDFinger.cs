/*
 * A hint that replays its finger animation every second until the first mouse press destroys it.
 * When accelerometer control is on it is deactivated outright; otherwise it stays hidden until the
 * coroutine shows it.
 */
using UnityEngine;
using System.Collections;

public class FDFinger : MonoBehaviour {

	void Awake()
	{
		if(FDApp.accelerometer) {
			gameObject.active = false;
		} else {
			gameObject.renderer.enabled = false;
		}
	}

	IEnumerator Start()
	{	
		while(true) {
			if(!animation.isPlaying) {
				gameObject.renderer.enabled = true;
				animation.Play("finger");
			}
			yield return new WaitForSeconds(1);
		}
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0)) {
			animation.Stop("finger");
			Destroy(gameObject);
		}
	}
}
