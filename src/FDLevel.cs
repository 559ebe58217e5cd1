/*
 * Loads and removes named object groups and level prefabs, and keeps a list of the names shown.
 * Each load or removal works out from that list whether banner ads are enabled. LoadLevel
 * instantiates a level under the Wheel object and moves the persistent ballOrig onto the level's
 * own Ball, which is then deactivated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FDLevel : MonoBehaviour {

	public FDBall ballOrig;
	
	/// <summary>
	/// Names passed to LoadScene minus names passed to Destroy; Add does not check for duplicates,
	/// and Remove drops only one entry.
	/// </summary>
	private IList visible = new ArrayList();

	public void LoadScene(string name) {
		visible.Add(name);
		// Ads are on unless the game group is listed without the end-level group, e.g. off during
		// play and on at the end screen.
		FDAdManager.get().SetBannerAdsEnabled(!visible.Contains(FDConstants.GAMESCENE_OBJECTS) || visible.Contains(FDConstants.ENDLEVEL_OBJECTS));
		GameObject go = GameObject.Find(name);
		if (go == null) {
			// A group that is absent from the scene is loaded from Resources and renamed, so later
			// Find calls match it without the "(Clone)" suffix.
			GameObject mapCreated = (GameObject)Instantiate(Resources.Load(FDConstants.LEVEL_PATH + "/" + name));
			mapCreated.name = name;
		} 
	}

	public IEnumerator LoadLevel(string pack, int lvl) {
        GameObject level = (GameObject)Instantiate(Resources.Load(FDConstants.LEVEL_PATH + "/" + pack + "/" + lvl));
		level.transform.parent = GameObject.Find("Wheel").transform;
		level.name = lvl.ToString();
        
        yield return level;

		GameObject ball = GameObject.Find("Ball");
		// The level's own Ball marks where play starts. Its position and its first child's
		// position are copied, then both are deactivated so only ballOrig plays.
		ballOrig.transform.position = ball.transform.position;
		ballOrig.transform.GetChild(0).position = ball.transform.GetChild(0).position;
		ballOrig.SetActive(true);
		ball.active = false;
		ball.transform.GetChild(0).gameObject.active = false;
	}

	public void Destroy(string currentLvl) {
		visible.Remove(currentLvl);
		FDAdManager.get().SetBannerAdsEnabled(!visible.Contains(FDConstants.GAMESCENE_OBJECTS) || visible.Contains(FDConstants.ENDLEVEL_OBJECTS));
		GameObject obj = GameObject.Find(currentLvl);
		// The ball is hidden even when no object of that name exists.
		ballOrig.SetActive(false);
		if(obj != null) {
			StartCoroutine(DestroyGO(obj));
		}
	}

	public IEnumerator DestroyGO(GameObject go) {		
		Destroy(go);
		yield return null;
	}

	public void DestroyWithUnload(string currentLvl) {
		Destroy(currentLvl);
		// Also releases assets that nothing references any more.
		Resources.UnloadUnusedAssets();
	}
}
