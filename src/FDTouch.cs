/*
 * Touch or mouse steering. A press on the back-wheel collider starts a drag. While the press is
 * held, direction becomes the starting direction plus the angle swept around the world origin
 * since the press. Gravity is reapplied on every physics step, and the first Update after Start
 * ignores input.
 */
using UnityEngine;

public class FDTouch : FDControl
{
	private Vector3 center = new Vector3(0f, 0f, 0f);
	private Camera mainCamera;
	private float startAngle;
	private Vector3 startPoint;
	private Vector3 aimPoint;
	private bool dragging;
	private bool first;

	protected internal override void Start()
	{
		base.Start();
		this.mainCamera = Camera.mainCamera;
		this.first = true;
	}

	protected internal override void ResetRotation()
	{
		base.ResetRotation();
		if (this.dragging)
		{
			// Restarting the drag from the current pointer makes further movement relative to the
			// reset direction.
			this.touchesBegan(Input.mousePosition);
		}
	}

	private bool touchesBegan(Vector3 position)
	{
		RaycastHit raycastHit;
		Ray ray = this.mainCamera.ScreenPointToRay(position);
		this.startPoint = this.mainCamera.ScreenToWorldPoint(position);
		this.startAngle = this.direction;
		if (Physics.Raycast(ray, out raycastHit) && raycastHit.collider.gameObject.tag == FDConstants.BACKWHEEL_TAG)
		{
			return true;
		}
		return false;
	}

	private void touchesMoved(Vector3 position)
	{
		this.aimPoint = this.mainCamera.ScreenToWorldPoint(position);
		// Atan2 takes (x, y), so angles are measured clockwise from up. For example, dragging from
		// (0,1) to (1,0) sweeps +90 degrees.
		float sweptAngle = (Mathf.Atan2(this.aimPoint.x - this.center.x, this.aimPoint.y - this.center.y) - Mathf.Atan2(this.startPoint.x - this.center.x, this.startPoint.y - this.center.y)) * Mathf.Rad2Deg;
		this.direction = this.startAngle + sweptAngle;
	}

	protected internal override void Update()
	{
		base.Update();
		if (this.enableRotate && !this.first)
		{
			if (Input.GetMouseButtonDown(0))
			{
				this.dragging = this.touchesBegan(Input.mousePosition);
			}
			if (Input.GetMouseButton(0) && this.dragging)
			{
				this.touchesMoved(Input.mousePosition);
			}
			// Releasing always ends the drag, even if the press missed the wheel.
			if (Input.GetMouseButtonUp(0))
			{
				this.dragging = false;
			}
		}
		this.first = false;
	}

	protected internal override void FixedUpdate()
	{
		base.FixedUpdate();
		this.SetGravitation();
	}
}
