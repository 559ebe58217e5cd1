/*
 * Runs play inside a level. Start wires the ball's trigger and collision callbacks, the
 * registration handler for scene objects, and FDApp's level delegate to this class, so selecting a
 * level calls LoadLevel. OnTrigger acts on the tag of what the ball touches: switches toggle
 * gates, the finish saves progress and shows the end screen, knives and candles restart, and stars
 * are collected. Restarting destroys the level object by its number name and loads it again. The
 * menu and end-screen buttons swap object groups through FDLevel and update FDApp.ScreenStatus.
 */
using UnityEngine;

[System.Serializable]
public class FDGameController : MonoBehaviour {
	public FDBall ball;
	public FDLevel level;
	public FDControl control;
	public FDProgressManager progressManager;
	public FDSoundManager soundManager;
	public FDStar star;
	public FDTimer timer;
	public FDLevelText levelText;
	/// <summary>
	/// True once the current level's star is taken; it is saved with progress at the finish and
	/// reset by each LoadLevel.
	/// </summary>
	public bool receivedStar;
	
	private bool restart;

	/// <summary>
	/// Updates the flag, and also the star display's sprite when that display has registered.
	/// </summary>
	void ReceiveStar(bool b) {
		receivedStar = b;
		if (star != null) {
			star.SetStar(b);
		}
	}

	void Awake() {
	}

	void Start() {
		FDAdManager.get().SetAdsGravity(FDAdManager.Gravity.TOP);
		FDListenerManager.goHandler = GOHandler;
		ball.triggerDelegate = OnTrigger;
		ball.collisionDelegate = OnCollision;
		FDApp.levelDelegate = LoadLevel;
	}

	/// <summary>
	/// FDLevel.LoadLevel runs as a coroutine: the level is instantiated now, but the ball is placed
	/// only after its yield, while the steps below run at once.
	/// </summary>
	public void LoadLevel() {
		control.ResetRotation();
        StartCoroutine(level.LoadLevel(FDApp.CurrentPack.Name, FDApp.CurrentPack.CurrentLevel));
		ReceiveStar(false);
		FDApp.ScreenStatus = FDApp.Status.InGame;
		timer.Restart();
		levelText.SetLevel(FDApp.CurrentPack.CurrentLevel.ToString());
	}

	public void RestartLevel() {
		if (FDApp.ScreenStatus == FDApp.Status.InGame) {
			if (restart) {
				restart = false;
			} 
			// The level instance is named after its level number, so this string finds it.
			level.Destroy(FDApp.CurrentPack.CurrentLevel.ToString());
			LoadLevel();
		} 
	}

	/// <summary>
	/// The ball is frozen and its collider disabled first, so no further trigger or collision
	/// callbacks arrive before the reload.
	/// </summary>
	public void RestartLevel(bool effect) {
		if (effect) {
			soundManager.onSound(1, false);
		}
		ball.collider.enabled = false;
		ball.rigidbody.isKinematic = true;
		restart = true;
		
		if (FDApp.ScreenStatus == FDApp.Status.InGame && restart) {
			level.Destroy(FDApp.CurrentPack.CurrentLevel.ToString());
			LoadLevel();

		}
	}

	/// <summary>
	/// FDObject.OnTriggerStay calls this each physics step the ball stays in a trigger, so one
	/// trigger can be handled many times; a one-use switch turns off its collider to stop that.
	/// </summary>
	void OnTrigger(GameObject go, Collider collision) {
		GameObject trigger = collision.collider.gameObject;
		if (trigger.tag == FDConstants.SWITCH_TAG) {
			soundManager.onSound(4, false);
			FDSwitch touchedSwitch = trigger.GetComponent<FDSwitch>();
			touchedSwitch.OpenGates();

			// The switch's extra event may live on another object.
			if (touchedSwitch.additionalEvent != null)
			{
				touchedSwitch.additionalEvent.StartEvent();
			}

		} else if (trigger.tag == FDConstants.FINISH_TAG) {
			soundManager.onSound(3, false);
			// Progress is saved before the level is destroyed, using the star flag set during this
			// play.
			progressManager.SaveProgress (FDApp.CurrentPack.Name, FDApp.CurrentPack.CurrentLevel, receivedStar);
			ball.SetActive(false);
			level.Destroy(FDApp.CurrentPack.CurrentLevel.ToString());
			level.LoadScene(FDConstants.ENDLEVEL_OBJECTS);
			
			FDApp.ScreenStatus = FDApp.Status.EndLevelScreen;
			control.ResetRotation();
		} else if (trigger.tag == FDConstants.KNIVES_TAG) {
			RestartLevel(true);
		} else if (trigger.tag == FDConstants.STAR_TAG) {
			// A star may carry an FDEvent, such as FDActiveStar or FDHardmode, that is started on
			// pickup.
			FDEvent e = trigger.GetComponent<FDEvent>();
			if (e != null) {
			    e.StartEvent();
		    }
			ReceiveStar(true);
			// Deactivating the star removes its trigger, so it is collected only once.
			trigger.SetActiveRecursively(false);            
            soundManager.onSound(2, false);
		}		

		if (trigger.tag == FDConstants.CANDLE_TAG) {
			RestartLevel(true);
		}
	}

	void OnCollision(GameObject go, Collision collision) {

		GameObject obj = collision.collider.gameObject;		

		if (obj.tag == FDConstants.WATERBALL_TAG) {
			RestartLevel(true);
		}
	}

	/// <summary>
	/// Receives objects that register through FDListenerManager.InvokeGO: the star display, the
	/// level text and two wheels, each matched by tag.
	/// </summary>
	public void GOHandler(GameObject o) {
		if(o.gameObject.tag == FDConstants.STAR_TAG) {
			star = o.GetComponent<FDStar>();
		}
		if(o.gameObject.tag == FDConstants.LEVELTEXT_TAG) {
			levelText = o.GetComponent<FDLevelText>();
		}
		
		if(o.gameObject.tag == "WheelSmall") {
			control.wheels[0] = o;
		}
		
		if(o.gameObject.tag == "WheelSmall-1") {
			control.wheels[1] = o;
		}
	}

	/// <summary>
	/// Clears references to registered scene objects before the game group is unloaded; they are
	/// filled again when objects register on a later load.
	/// </summary>
	public void OpenMenu() {
		control.ResetRotation();
		control.wheels[0] = null;
		control.wheels[1] = null;
		star = null;
		levelText = null;
		FDApp.ScreenStatus = FDApp.Status.Levels;
		level.LoadScene(FDConstants.LEVELS_OBJECTS);
		level.DestroyWithUnload(FDConstants.GAMESCENE_OBJECTS);
	}

	public void ReplayClicked() {	
		level.DestroyWithUnload(FDConstants.ENDLEVEL_OBJECTS);
		LoadLevel();
	}
	
	public void MenuClicked() {	
		control.ResetRotation();
		level.Destroy(FDConstants.ENDLEVEL_OBJECTS);
		OpenMenu();
	}
	
	public void NextClicked() {	
		level.DestroyWithUnload(FDConstants.ENDLEVEL_OBJECTS);
		// The next LoadLevel loads the prefab with this number from the current pack's folder.
		FDApp.CurrentPack.CurrentLevel = FDApp.CurrentPack.CurrentLevel + 1;
		LoadLevel();
	}
}
