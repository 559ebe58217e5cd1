/*
 * Sets its text mesh to the Russian string on a Russian system language, and to the English string
 * otherwise.
 */
using UnityEngine;

public class FDLocalization : MonoBehaviour {

	public string ruText;
	public string engText;
	public tk2dTextMesh sprite;

	public void Start() {
		if (Application.systemLanguage == SystemLanguage.Russian) {
			sprite.text = ruText;
		} else {
			sprite.text = engText;
		}
		sprite.Commit();
	}
}
