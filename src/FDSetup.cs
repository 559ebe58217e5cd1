/*
 * Boot scene. It picks the tk2d asset platform from the screen size, then loads resources,
 * switches to the Game scene and turns banner ads on.
 */
using UnityEngine;

public class FDSetup : MonoBehaviour {

	void Awake () {
		if(Screen.width > 1152 || Screen.height > 1536) {
			tk2dSystem.CurrentPlatform = "2x";
		} else {
		    tk2dSystem.CurrentPlatform = "1x";
		}
	}

	public void Start() {
		FDResources.Init();
		Application.LoadLevel("Game");
		FDAdManager.get().SetBannerAdsEnabled(true);	
	}


}
