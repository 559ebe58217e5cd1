/*
 * Registers its GameObject on Start, so FDGameController can store it as a control wheel by tag.
 */
using UnityEngine;

public class FDWheel : MonoBehaviour
{
	void Start() {
		FDListenerManager.InvokeGO(gameObject);
	}
}
