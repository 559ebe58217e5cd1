/*
 * Static click relay; a click is dropped while clickHandler is null.
 */
using UnityEngine;

public class FDMenuListener {
	public static ClickHandler clickHandler;

	public static void InvokeEvent(GameObject o) {
		if (clickHandler != null) {
			clickHandler(o);
		}
	}

	public delegate void ClickHandler(GameObject o);
}
