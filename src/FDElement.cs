/*
 * Base for level pieces; FDGameController starts a touched switch's additionalEvent.
 */
using UnityEngine;

public class FDElement : MonoBehaviour {
	public FDEvent additionalEvent;
}
