/*
 * A pair of gates switched by Open and Close, which set their colliders and play the "gates"
 * animation. With open set in the inspector, the gates start flattened to zero height with their
 * colliders off.
 */
using UnityEngine;

public class FDGates : FDElement {
	public GameObject downGate;
	public GameObject upGate;
	public bool open;

	private GameObject[] gates = new GameObject[2];

	void Start () {
		gates[0] = downGate;
		gates[1] = upGate;

		if(open) {
			for(int i = 0; i < gates.Length; i++) {
				gates[i].transform.localScale = new Vector3(gates[i].transform.localScale.x, 0, gates[i].transform.localScale.z);
				gates[i].collider.enabled = false;
			}
		}
	}
	
	void Update ()
	{		
	
	}

	public bool isOpen() {
		return open;
	}	

	/// <summary>
	/// Colliders go off before the animation starts, so the ball can pass at once.
	/// </summary>
	public void Open() {
		for(int i = 0; i < gates.Length; i++) {
			gates[i].collider.enabled = false;
			open = true;
		}
		animation["gates"].speed = 1;
		animation.Play("gates");
	}

	public void Close() {
		for(int i = 0; i < gates.Length; i++) {
			open = false;
			gates[i].collider.enabled = true;
		}
		// Starting at the clip's end at speed -1 plays the opening animation in reverse.
		animation["gates"].time = animation["gates"].length;
		animation["gates"].speed = -1;
		animation.Play("gates");
	}
}
