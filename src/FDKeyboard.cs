/*
 * Keyboard steering. On each physics step, A or the left arrow raises direction and D or the right
 * arrow lowers it, at speed degrees per second. Left wins when both are held, and gravity is then
 * reapplied.
 */
using UnityEngine;

public class FDKeyboard : FDControl
{
	protected internal override void Start()
	{
		base.Start();
	}

	protected internal override void FixedUpdate()
	{
		base.FixedUpdate();
		if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
		{
			this.isLeft = true;
			this.direction += Time.deltaTime * this.speed;
		}
		else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
		{
			this.isRight = true;
			this.direction -= Time.deltaTime * this.speed;
		}
		this.SetGravitation();
	}
}
