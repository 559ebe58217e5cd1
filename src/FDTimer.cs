/*
 * Measures time since Restart and, once a second while in game, formats it as mm:ss for GetTime.
 * Outside the game, the last text is kept.
 */
using UnityEngine;
using System.Collections;

public class FDTimer : MonoBehaviour {

	private float startTime;
	private float tempTime;
	private string textTime;
	private int minutes;
	private int seconds;

	void Awake() {
		Restart();
	}

	public void Restart() {
		startTime = Time.time;
	}



	public IEnumerator Start() {
		while(true) {
			if(FDApp.ScreenStatus == FDApp.Status.InGame) {
				tempTime = Time.time - startTime;
	
				// Example: 125.7 seconds truncates to 125, giving 2 minutes and 5 seconds, shown
				// as "02:05".
				minutes = (int)(tempTime) / 60;
				seconds = (int)(tempTime) % 60;
				textTime = string.Format("{0:00}:{1:00}", minutes, seconds);
			}
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	public string GetTime() {
		return textTime;
	}
}
