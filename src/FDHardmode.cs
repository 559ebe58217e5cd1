/*
 * An event that toggles each listed gate one time: the first StartEvent flips them and turns off
 * this object's collider, and later calls do nothing.
 */
using UnityEngine;

public class FDHardmode : FDEvent
{
	public FDGates[] gates;

	private bool notActive;

	void Start()
	{
		notActive = false;
	}
	
	protected internal override void StartEvent() {
		base.StartEvent();
		if (gates != null && !notActive) {
				notActive = true;
				collider.enabled = false;
				foreach (FDGates gate in gates) {
					if (!gate.isOpen()) {
						gate.Open();
					} else {
						gate.Close();
					}
				}
		}
	}
}
