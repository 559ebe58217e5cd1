/*
 * Hides its star objects on Awake, and reactivates them with their children when the event starts.
 */
using UnityEngine;

public class FDActiveStar : FDEvent
{
	public GameObject[] star;
	
	void Awake()
	{
		foreach (GameObject st in star) {
			st.SetActiveRecursively(false);
		}
	}
	
	protected internal override void StartEvent() {
		base.StartEvent();
		foreach (GameObject st in star) {
			st.SetActiveRecursively(true);
		}
	}
}
