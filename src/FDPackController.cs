/*
 * Drives the pack selection screen. UpdateInfo refreshes the arrows, star count, name and icon for
 * FDApp.CurrentPack. The arrow handlers replace CurrentPack through the progress manager, save it
 * as the last pack and refresh. The old icon is destroyed before the new one is created, so only
 * one sits under the back button.
 */
using UnityEngine;
using System;

public class FDPackController : MonoBehaviour {

	// public


	public tk2dTextMesh starReached;
	public tk2dTextMesh packName;
	public tk2dButton back;
	public tk2dSprite left, right;
	// private

	private FDProgressManager progressManager;
	private int index;
	private GameObject icon;

	void Awake() {
		progressManager = GameObject.Find("GameController").GetComponent<FDProgressManager>();
	}
	
	void Start () {
		UpdateInfo();
	}

	private void UpdateInfo() {
		left.gameObject.active = IsLeftPackExist();
		right.gameObject.active = IsRightPackExist();

		// A pack whose Access is 0 disables the back button.
		if(FDApp.CurrentPack.Access == 0) {
			back.enabled = false;
		} else {
			back.enabled = true;
		}

		// index is 1-based and, together with Access, chooses the icon resource. For example, the
		// second pack with access 1 loads Icons/2_1 under LEVEL_PATH.
		index = FDApp.CurrentPack.GetIndex() + 1;

		starReached.text = progressManager.ReceivedStarCount(FDApp.CurrentPack.Name) + "/" + FDApp.CurrentPack.LevelCount;
		packName.text = FDApp.CurrentPack.Name;
		starReached.Commit();
		packName.Commit();
		
		icon = (GameObject)Instantiate(Resources.Load(FDConstants.LEVEL_PATH+"/Icons/"+index+"_"+FDApp.CurrentPack.Access));
		icon.transform.parent = back.transform;
	}

	public bool IsRightPackExist() {
		// With 3 packs, index 1 has a right neighbour because 2 < 3, while index 2 has none.
		if(FDApp.CurrentPack.GetIndex() + 1 < FDConstants.packs.Count) { 
			return true; 
		}
		return false;
	}

	public bool IsLeftPackExist() {
		if(FDApp.CurrentPack.GetIndex() < 1) {return false;}
		return true;
	}

	public void LeftPackClicked() {
		DeleteCurrent();
		// Callers must check IsLeftPackExist first; index minus one is out of range on the first
		// pack.
		FDApp.CurrentPack = progressManager.GetPack(FDConstants.packs[FDApp.CurrentPack.GetIndex()-1].Name);
		SavePack();
	}
	
	public void RightPackClicked() {
		DeleteCurrent();
		// Callers must check IsRightPackExist first. GetPack returns null for a pack never stored,
		// in which case SavePack skips saving.
		FDApp.CurrentPack = progressManager.GetPack(FDConstants.packs[FDApp.CurrentPack.GetIndex()+1].Name);
		SavePack();
	}

	private void SavePack() {
		if(FDApp.CurrentPack != null) {
			progressManager.SaveLastPack(FDApp.CurrentPack);
		}
		UpdateInfo();
	}

	private void DeleteCurrent() {
		if(icon != null) {
			Destroy(icon);
		}
	}

	void Update () {
	
	}

}
