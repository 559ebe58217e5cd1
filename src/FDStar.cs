/*
 * The star display registers itself on Start, and SetStar picks frameStar or frameNoStar as its
 * sprite id.
 */
using UnityEngine;

public class FDStar : MonoBehaviour
{
	public tk2dSprite sprite;
	public int frameStar = 3;
	public int frameNoStar = 4;

	void Start() {
		FDListenerManager.InvokeGO(gameObject);
	}

	public void SetStar(bool b) {
		if (b) {
			sprite.spriteId = frameStar;
		} else {
			sprite.spriteId = frameNoStar;
		}
	}
}
