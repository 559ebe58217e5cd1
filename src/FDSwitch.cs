/*
 * A switch that flips each listed gate between open and closed. A one-use switch plays its button
 * animation and turns off its collider on first use, so later contacts do nothing.
 */
using UnityEngine;

[System.Serializable]
public class FDSwitch : FDElement
{
	public FDGates[] gates;
	public bool oneUse;

	private bool notActive;

	void Start()
	{
		notActive = false;
	}
	
	void Update()
	{
	
	}

	public void OpenGates()
	{
		if (gates != null) {
			if (oneUse && !notActive) {
				animation["button"].speed = 1;
				animation.Play("button");

				notActive = true;
				collider.enabled = false;
				foreach (FDGates gate in gates) {
					if (!gate.isOpen()) {
						gate.Open();
					} else {
						gate.Close();
					}
				}
			} else if(!oneUse) {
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
}
