/*
 * Fills the end-of-level panel at wake-up. It shows the next button or the lock button depending
 * on whether the current pack has a further level. It copies the timer's text and picks the star
 * sprite from whether the star was received.
 */
using UnityEngine;
using System;

public class FDNextLevelCheck : MonoBehaviour {

	// public

	public tk2dSprite nextButton;
	public tk2dSprite lockButton;
	public tk2dTextMesh time;
	public tk2dSprite star;

	// private

	void Awake() {
		bool exists = isLevelExist();
		nextButton.gameObject.active = exists;
		lockButton.gameObject.active = !exists;
		lockButton.transform.GetChild(0).gameObject.active = !exists;

		GameObject obj = GameObject.Find("GameController");
		time.text = obj.GetComponent<FDTimer>().GetTime();
		time.Commit();

		if(obj.GetComponent<FDGameController>().receivedStar) {
			star.spriteId = 3;
		} else {
			star.spriteId = 4;
		}
	}

	
	void Start() {
	
	}

	/// <summary>
	/// Compares the current level with the matching pack in FDConstants.packs, and a pack not found
	/// there counts as having no next level. For example, level 5 in a 5-level pack gives 5 &lt; 5,
	/// which is false.
	/// </summary>
	private bool isLevelExist() {
		foreach(FDPack pack in FDConstants.packs) {
			if(pack.Name.Equals(FDApp.CurrentPack.Name)) {
				if(FDApp.CurrentPack.CurrentLevel < pack.LevelCount) {
				  return true;
				} else {
					return false;
				}
			}
		}
		return false;
	}
}
