/*
 * Base for controls that steer world gravity. Subclasses change direction in FixedUpdate, and
 * SetGravitation turns it into Physics.gravity. Update rotates the camera and wheels by the change
 * since the last applied angle. isLeft and isRight are cleared at the start of each physics step,
 * before subclasses set them.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class FDControl : MonoBehaviour
{
	public Vector3 gravitation = new Vector3(0f, 1f, 0f);
	public float direction = 270f;
	public float speed = 60f;
	/// <summary>
	/// dir is the direction already applied to the camera, and Update rotates by direction minus
	/// dir. Starting from 270 against -90 turns the camera a full 360 degrees, which leaves it
	/// looking the same.
	/// </summary>
	public float dir = -90f;
	public float power = 9.8f;
	public bool enableRotate = true;
	public GameObject[] wheels = new GameObject[2];
	protected bool isLeft;
	protected bool isRight;
	private Camera myCamera;
	private float startDirection;
	private float wheelTurnFactor = 4.16666651f;

	protected internal virtual void Start()
	{
		this.startDirection = this.direction;
		this.myCamera = GameObject.FindGameObjectWithTag(FDConstants.OTHER_TAG).camera;
	}

	protected internal virtual void Update()
	{
		// Paused frames (timeScale 0) skip rotation and leave dir unchanged.
		if (Time.timeScale == 0f)
		{
			this.enableRotate = false;
		}
		else
		{
			this.enableRotate = true;
		}
		if (this.enableRotate)
		{
			if (this.myCamera != null)
			{
				this.myCamera.transform.Rotate(Vector3.forward, this.direction - this.dir);
				foreach (GameObject wheel in this.wheels)
				{
					if (wheel != null)
					{
						wheel.transform.Rotate(Vector3.forward, (this.direction - this.dir) * this.wheelTurnFactor);
					}
				}
			}
			this.dir = this.direction;
		}
	}

	protected internal virtual void FixedUpdate()
	{
		this.isLeft = false;
		this.isRight = false;
	}

	protected internal virtual void ResetRotation()
	{
		this.direction = this.startDirection;
	}

	public void SetGravitation()
	{
		// Example: direction 270 with power 9.8 gives cos 0 and sin -1, so gravity is (0, -9.8,
		// 0), pointing straight down.
		this.gravitation.Set(Mathf.Cos(this.direction * Mathf.Deg2Rad) * this.power, Mathf.Sin(this.direction * Mathf.Deg2Rad) * this.power, 0f);
		Physics.gravity = this.gravitation;
		// Wrapping happens after gravity is set and moves direction by one 360 step per call.
		if (this.direction < 0f)
		{
			this.direction += 360f;
		}
		if (this.direction > 360f)
		{
			this.direction -= 360f;
		}
	}
}
