using UnityEngine;

/// <summary>
/// Extra action a switch or star can start from its own GameObject.
/// </summary>
public abstract class FDEvent : MonoBehaviour
{
	protected internal virtual void StartEvent() 
	{
	}
}
