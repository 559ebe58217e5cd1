// Stand-in for 2D Toolkit (the tk2d* classes, global namespace), which cannot be had here: sprites and
// text meshes keep what they show, a button sends its message to its target when a press hits its
// collider through its camera. Only the members that the game, the example and the tests call.
using UnityEngine;

public static class tk2dSystem
{
	/// <summary>
	/// The asset platform ("1x", "2x") that sprite collections load for.
	/// </summary>
	public static string CurrentPlatform;
}

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
}

public class tk2dCamera : MonoBehaviour
{
}

public class tk2dCameraAnchor : MonoBehaviour
{
	public tk2dCamera tk2dCamera;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	/// <summary>
	/// What the mesh shows: the text as of the last Commit, or as the scene set it.
	/// </summary>
	public string shownText { get; private set; } = "";

	void Awake()
	{
		Commit();
	}

	public void Commit()
	{
		shownText = text;
	}
}

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";
	public Camera viewCamera;

	void Update()
	{
		RaycastHit hit;
		Camera view = viewCamera ?? Camera.mainCamera;
		if (Input.GetMouseButtonDown(0) && targetObject != null && Physics.Raycast(view.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider == collider) {
			targetObject.SendMessage(messageName);
		}
	}
}
