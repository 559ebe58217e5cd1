/*
 * Keeps progress and settings in PlayerPrefs. Each pack stores "levelCount_access" under its name.
 * "<name>_levels" holds one character per level: '0' locked, '1' open, '2' done without star, '3'
 * done with star. InitiatePacks and InitiateLevels write these keys, which the readers expect to
 * exist.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;

public class FDProgressManager : MonoBehaviour {

	/// <summary>
	/// The values are the status characters themselves, so a stored character can be cast straight
	/// to Access.
	/// </summary>
	public enum Access { Lock = '0', Open = '1', WithoutStar = '2', WithStar = '3' }

	public void SaveProgress(string pack, int lvl, bool star) {
		string progress = PlayerPrefs.GetString(pack+"_levels");

		// lvl is 1-based, and the stored string must be at least lvl characters long.
		char status = progress[lvl-1];
		
		// A star upgrades any status to '3', while without a star only '1' becomes '2', so a
		// starred level never drops back. Example: "1000" with lvl 1 and no star becomes "2000"
		// here, then "2100" once the next level is unlocked below.
		if(!status.Equals('3') && star) {
			status = '3';
		} else if(status.Equals('1') && !star) {
			status = '2';
		}
		
		progress = progress.Remove(lvl-1, 1);
		progress = progress.Insert(lvl-1, status.ToString());

		// Opens the following level if it is still locked; after the last level there is none.
		if(lvl < progress.Length) {
			status = progress[lvl];
			if(status.Equals('0')) {
				status = '1';
				progress = progress.Remove(lvl, 1);
				progress = progress.Insert(lvl, status.ToString());
			}
		}
		
		PlayerPrefs.SetString(pack+"_levels", progress);
	}

	public Access GetStatus(string pack, int lvl) {
		string progress = PlayerPrefs.GetString(pack+"_levels");
		char status = progress[lvl-1];
		
		if(status == '0') {
			return Access.Lock;
		} else if(status == '1') {
			return Access.Open;
		} else if(status == '2') {
			return Access.WithoutStar;
		} else if(status == '3') {
			return Access.WithStar;
		}
		// Any other character reads as Lock.
		return Access.Lock;
	}
	
	public int ReceivedStarCount(string pack) {
		int count = 0;
		string progress = PlayerPrefs.GetString(pack+"_levels");
		// Missing progress counts as zero stars.
		if(!string.IsNullOrEmpty(progress)) {
			for(int i=0; i < progress.Length; i++) {
				if(progress[i] == '3') {
					count++;
				}
			}
		}
		return count;
	}

	void Update () {
	
	}

	public void InitiatePacks() {
		foreach(FDPack pack in FDConstants.packs) {
			string packInfo = PlayerPrefs.GetString(pack.Name);
			if(string.IsNullOrEmpty(packInfo)) {
				// Written only when absent, so saved access is never overwritten by the defaults.
				PlayerPrefs.SetString(pack.Name,pack.LevelCount +"_"+ pack.Access);
			}
		}
	}
	
	public void InitiateLevels(FDPack pack) {
		string progress = PlayerPrefs.GetString(pack.Name+"_levels");
		if(string.IsNullOrEmpty(progress)) {
			StringBuilder builder = new StringBuilder();
			// The first level starts open and the rest locked: 4 levels give "1000", and a
			// LevelCount of 0 still gives "1".
			builder.Append("1");
			for(int i=0; i < pack.LevelCount-1; i++) {
				builder.Append("0");
			}
			PlayerPrefs.SetString(pack.Name+"_levels", builder.ToString());
		}
	}
	
	public FDPack GetLastPack() {
		string last = PlayerPrefs.GetString("LastPack");
		if(!string.IsNullOrEmpty(last)) {
			return GetPack(last);
		}
		// With no saved last pack, falls back to the first configured pack.
		return GetPack(FDConstants.packs[0].Name);
	}
	
	public void SaveLastPack(FDPack pack) {
		PlayerPrefs.SetString("LastPack", pack.Name);
	}
	
	public FDPack GetPack(string packName) {
		string packInfo = PlayerPrefs.GetString(packName);
		if(!string.IsNullOrEmpty(packInfo)) {
			// Parses the "count_access" form written by InitiatePacks; for example, "12_1" gives
			// 12 levels with access 1.
			string[] info = packInfo.Split('_');
			int lvlCount = int.Parse(info[0]);
			int access = int.Parse(info[1]);
			
			return new FDPack(packName, lvlCount, access);
		}
		return null;
	}
	
	public void MusicEnabled(bool b) {
		PlayerPrefs.SetString("Music", b ? "1" : "0");
	}
	
	public void SoundEnabled(bool b) {
		PlayerPrefs.SetString("Sound", b ? "1" : "0");
	}
	
	public void AccelerometerEnabled(bool b) {
		PlayerPrefs.SetString("Accel", b ? "1" : "0");
	}
	
	/// <summary>
	/// Music and sound count as on when never set, and only the string "0" turns them off.
	/// </summary>
	public bool isMusicEnabled() {
		string music = PlayerPrefs.GetString("Music");
		if(!string.IsNullOrEmpty(music)) {
			if(music == "0") { return false; }
			return true;
		}
		return true;
	}
	
	public bool isSoundEnabled() {
		string sound = PlayerPrefs.GetString("Sound");
		if(!string.IsNullOrEmpty(sound)) {
			if(sound == "0") { return false; }
			return true;
		}
		return true;
	}
	
	/// <summary>
	/// Unlike music and sound, the accelerometer counts as off when never set.
	/// </summary>
	public bool isAccelerometerEnabled() {
		string sensor = PlayerPrefs.GetString("Accel");
		if(!string.IsNullOrEmpty(sensor)) {
			if(sensor == "0") { return false; }
			return true;
		}
		return false;
	}
}
