/*
 * Fills the level select screen: it shows received stars over the pack's level count, e.g. "5/20",
 * and sets each level button's state, with array index 0 mapping to level 1.
 */
using UnityEngine;

public class FDLevelController : MonoBehaviour {
	public tk2dTextMesh starReached;
	public FDLevelState[] levels;
	
	private FDProgressManager progressManager;

	void Awake() {
		progressManager = GameObject.Find("GameController").GetComponent<FDProgressManager>();
	}

	void Start () {
		starReached.text = progressManager.ReceivedStarCount(FDApp.CurrentPack.Name) + "/" + FDApp.CurrentPack.LevelCount;
		starReached.Commit();
		for(int i = 0; i < levels.Length; i++) {
			levels[i].SetStatus(progressManager.GetStatus(FDApp.CurrentPack.Name, i + 1));
		}
	}

}
