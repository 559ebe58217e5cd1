using UnityEngine;

/// <summary>
/// Extra action a switch (its additionalEvent) or star (on its own GameObject) can start.
/// </summary>
public abstract class FDEvent : MonoBehaviour
{
	protected internal virtual void StartEvent() 
	{
	}
}
