/*
 * Drives the menus. Awake loads saved options and packs into FDApp, picks the last pack, registers
 * LevelClicked for level buttons and installs the control component for the saved mode. Each
 * button handler destroys or loads object groups through FDLevel and sets FDApp.ScreenStatus.
 * Update maps Escape to the back action for the current status. Selecting a level loads the game
 * group and calls FDApp.OnLevelSelected, which the game controller handles.
 */
using UnityEngine;

public class FDMenuController : MonoBehaviour {
	public FDProgressManager progressManager;
	public FDSoundManager soundManager;
	public FDLevel level;
	public FDGameController gameController;

	void Awake()
	{
		Input.multiTouchEnabled = false;
		FDApp.music = progressManager.isMusicEnabled();
		FDApp.sound = progressManager.isSoundEnabled();
		progressManager.InitiatePacks();
		FDApp.CurrentPack = progressManager.GetLastPack();
		progressManager.InitiateLevels(FDApp.CurrentPack);
		
		FDListenerManager.clickHandler = LevelClicked;
		FDApp.ScreenStatus = FDApp.Status.InMenu;
		FDApp.accelerometer = progressManager.isAccelerometerEnabled();
		// Running this in Awake sets gameController.control before any level loads and calls
		// ResetRotation on it.
		ChangeControls();
	}

	void Start () {
	}

	public void LevelClicked(GameObject o) {
		// The button's GameObject name must parse as an integer or int.Parse throws; e.g. a button
		// named "7" selects level 7.
		FDApp.CurrentPack.CurrentLevel = int.Parse(o.name);
		level.DestroyWithUnload(FDConstants.LEVELS_OBJECTS);
		// The game group is loaded before the level itself is loaded through the delegate.
		level.LoadScene(FDConstants.GAMESCENE_OBJECTS);
		FDApp.OnLevelSelected();
	}

	public void PlayClicked() {
		level.Destroy(FDConstants.MENU_OBJECTS);
		level.LoadScene(FDConstants.PACKS_OBJECTS);
		FDApp.ScreenStatus = FDApp.Status.Packs;
	}

	public void ExitClicked() {
		// Quits at once only when showRateMeDialog returns false.
		if (!FDRateMeHelper.showRateMeDialog(true)) {
			Application.Quit();
		}
	}

	/// <summary>
	/// Quits whatever message is passed.
	/// </summary>
	public void dialogMessage(string message) {
		Application.Quit ();
	}

	public void BackToMenuClicked() {
		level.Destroy(FDConstants.PACKS_OBJECTS);
		level.LoadScene(FDConstants.MENU_OBJECTS);
		FDApp.ScreenStatus = FDApp.Status.InMenu;
	}

	public void MusicClicked() {
		FDApp.music = !FDApp.music;
		// Saved at once, so the next Awake reads the same choice.
		progressManager.MusicEnabled(FDApp.music);
		soundManager.refreshMusic();
	}

	public void SoundClicked() { 
		FDApp.sound = !FDApp.sound;
		progressManager.SoundEnabled(FDApp.sound);
	}

	public void ControlsClicked() {		
		FDApp.accelerometer = !FDApp.accelerometer;
		progressManager.AccelerometerEnabled(FDApp.accelerometer);
		ChangeControls();
	}

	/// <summary>
	/// Removes the current control component and adds FDAcceleration or FDTouch to this GameObject,
	/// storing it in gameController.control. Destroy takes effect at the end of the frame.
	/// </summary>
	private void ChangeControls() {
		if (FDApp.accelerometer == true) {
			if (gameController.control != null) {
				FDControl control = gameController.control.GetComponent<FDControl>();
				Destroy(control);
			}
			gameController.control = gameObject.AddComponent<FDAcceleration>();
		} else {
			if (gameController.control != null) {
				FDControl control = gameController.control.GetComponent<FDControl>();
				Destroy(control);
			}
			gameController.control = gameObject.AddComponent<FDTouch>();
		}
	}

	public void AuthorsClicked() {
		FDApp.ScreenStatus = FDApp.Status.Authors;
		level.LoadScene (FDConstants.AUTHORS_OBJECTS);
	}

	public void OptionsClicked() {
		FDApp.ScreenStatus = FDApp.Status.Options;
		level.LoadScene (FDConstants.OPTIONS_OBJECTS);
	}

	public void ExitAuthorsClicked() {
		FDApp.ScreenStatus = FDApp.Status.InMenu;
		level.Destroy (FDConstants.AUTHORS_OBJECTS);
	}

	public void ExitOptionsClicked() {
		FDApp.ScreenStatus = FDApp.Status.InMenu;
		level.Destroy (FDConstants.OPTIONS_OBJECTS);
	}

	public void PackClicked() {
		FDApp.ScreenStatus = FDApp.Status.Levels;
		level.DestroyWithUnload(FDConstants.PACKS_OBJECTS);
		level.LoadScene(FDConstants.LEVELS_OBJECTS);
	}

	public void BackToPacksClicked() {
		FDApp.ScreenStatus = FDApp.Status.Packs;
		level.Destroy(FDConstants.LEVELS_OBJECTS);
		level.LoadScene(FDConstants.PACKS_OBJECTS);
	}

	/// <summary>
	/// Escape works as back on each screen: in game or on the end screen it returns to level
	/// selection, and from the main menu it exits.
	/// </summary>
	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			switch (FDApp.ScreenStatus) {
			case FDApp.Status.InGame :
				gameController.OpenMenu();
				break;
			case FDApp.Status.EndLevelScreen :
				gameController.MenuClicked();
				break;
			case FDApp.Status.Options :
				ExitOptionsClicked();
				break;
			case FDApp.Status.Authors :
				ExitAuthorsClicked();
				break;
			case FDApp.Status.InMenu :
				ExitClicked();
				break;
			case FDApp.Status.Packs :
				BackToMenuClicked();
				break;
			case FDApp.Status.Levels :
				BackToPacksClicked();
				break;
			// All seven statuses have their own case, so this runs only for a value outside the
			// enum.
			default :
				gameController.OpenMenu();
				break;
			}			
		}
	}
}
