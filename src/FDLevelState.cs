/*
 * One level button. A click goes to FDListenerManager.InvokeEvent, where
 * FDMenuController.LevelClicked parses this GameObject's name as the level number. SetStatus shows
 * the lock, the number, the star or the empty-star marker for the level's access state.
 */
using UnityEngine;

public class FDLevelState : MonoBehaviour {
	public tk2dButton button;
	public GameObject locck;
	public GameObject text;	
	public GameObject star;
	public GameObject noStar;

	void Awake() {
		button.viewCamera = Camera.mainCamera;
	}
	
	public void Clicked() {
		FDListenerManager.InvokeEvent(gameObject);
	}
	
	public void SetStatus(FDProgressManager.Access a) {
		if(a == FDProgressManager.Access.Lock) {
			locck.active = true;
			// Only the Lock state disables the collider, and no other state turns it back on.
			this.collider.enabled = false;
			text.active = false;
			star.active = false;
			noStar.active = false;
		} else if(a == FDProgressManager.Access.Open) {
			text.active = true;
			star.active = false;
			noStar.active = false;	
			locck.active = false;	
		} else if(a == FDProgressManager.Access.WithoutStar) {
			text.active = true;
			noStar.active = true;
			locck.active = false;
			star.active = false;
		} else if(a == FDProgressManager.Access.WithStar) {
			text.active = true;
			star.active = true;
			noStar.active = false;
			locck.active = false;
		}
	}

}
