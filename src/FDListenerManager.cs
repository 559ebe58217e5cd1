/*
 * Static relay for two callbacks, level button clicks and scene objects registering themselves; a
 * call is dropped while its handler is null.
 */
using UnityEngine;

public class FDListenerManager {
	public static ClickHandler clickHandler;
	public static GOHandler goHandler;

	public static void InvokeEvent(GameObject o) {
		if (clickHandler != null) {
			clickHandler(o);
		}
	}

	public static void InvokeGO(GameObject o) {
		if (goHandler != null) {
			goHandler(o);
		}
	}

	public delegate void ClickHandler(GameObject o);
	public delegate void GOHandler(GameObject o);
}
