/// <summary>
/// Plain data for one level pack: name, level count, access value and the level being played, which
/// is zero until it is set.
/// </summary>
public class FDPack {
	private string name;
	private int levelCount;
	private int currentLevel;
	private int access;

	public FDPack(string pName, int pLevelCount, int pAccess) {
		this.name = pName;
		this.levelCount = pLevelCount;
		this.access = pAccess;
	}

	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}

	public int LevelCount {
		get {
			return levelCount;
		}
		set {
			levelCount = value;
		}
	}

	public int CurrentLevel {
		get {
			return currentLevel;
		}
		set {
			currentLevel = value;
		}
	}

	public int Access {
		get {
			return access;
		}
		set {
			access = value;
		}
	}

	/// <summary>
	/// Looks up FDApp.CurrentPack, not this instance, by name in FDConstants.packs, and returns its
	/// index or -1; e.g. a current pack named "Pack2" gives 1.
	/// </summary>
	public int GetIndex() {
		for(int i = 0; i < FDConstants.packs.Count; i++) {
			if(FDConstants.packs[i].Name == FDApp.CurrentPack.Name) {
				return i;
			}
		}
		return -1;
	}

}
