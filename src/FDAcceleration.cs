/*
 * Steers the FDControl base by phone tilt: once the delay started by ResetRotation has passed,
 * each in-game Update adds every queued accelerometer event's y reading to direction, and
 * FixedUpdate applies gravitation.
 */
using UnityEngine;
using System.Collections;

public class FDAcceleration : FDControl
{
 float y;
 bool processing;
 bool first = true;

 public FDAcceleration() : base()
 {
	// empty
 }

 protected internal override void Start()
 {
  base.Start();
 }

 protected internal override void ResetRotation()
 {
  base.ResetRotation();
  // Tilt is ignored until Wait clears first; resetting processing lets each reset start a fresh
  // one-second delay.
  first = true;
  processing = false;
  StartCoroutine(Wait(1));
 }

 protected internal override void Update()
 {
  base.Update();

  if(enableRotate && !first && FDApp.ScreenStatus == FDApp.Status.InGame)
  {
   foreach(AccelerationEvent  iAcceleration  in Input.accelerationEvents)
   {
    // Readings within ±0.05 are a dead zone; e.g. y = -0.4 with speed 10 adds 1.0.
    if(iAcceleration.acceleration.y < - 0.05)
     direction += Mathf.Abs(iAcceleration.acceleration.y) * speed * 0.25f;
    else if(iAcceleration.acceleration.y > 0.05)
     direction -= Mathf.Abs(iAcceleration.acceleration.y) * speed * 0.25f;
   }
  }
 }

 IEnumerator Wait(float sec)
 {
  if(!processing)
  {
   processing = true;
   yield return new WaitForSeconds(sec );
   first = false;
  }
 }

 protected internal override void FixedUpdate()
 {
  base.FixedUpdate();
  SetGravitation();
 }
}
