/*
 * A candle whose flame goes on and off on a timer, run by the Start coroutine. It waits startTime,
 * then alternates fireInterval lit and withoutFireInterval unlit. It plays candle_down forward to
 * lower the flame and backward to raise it. Update turns the collider off once an unlit candle's
 * animation ends, and the relight branch turns it back on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FDCandle : FDElement {
	public float fireInterval;
	public float withoutFireInterval;
	public float startTime;
	public bool fireInStart = true;
	public ParticleSystem particle;

	private bool fire;

	void Awake() {
	}

	IEnumerator Start() {
		fire = fireInStart;
		// A candle that starts unlit has its Y scale flattened to zero, so it begins in the
		// lowered pose.
		if (!fireInStart) {
			transform.localScale = new Vector3(transform.localScale.x, 0, transform.localScale.z);
		}

		// When startTime is over one second, the particles play during the last second before the
		// cycle begins; e.g. startTime 3 waits 2 seconds, then plays particles for 1.
		if (!fireInStart && startTime > 1 && particle != null) {
			yield return new WaitForSeconds(startTime - 1);
			particle.Play();
			yield return new WaitForSeconds(1);
			particle.Clear();
			particle.Stop();

		} else {
			yield return new WaitForSeconds(startTime);
		}

		while (true) {
			// A zero interval stops that phase. A candle that is lit with fireInterval 0 never
			// goes out, and one that is unlit with withoutFireInterval 0 never relights; the loop
			// then only polls every 0.1 seconds.
			if (fire && fireInterval != 0) {
				yield return new WaitForSeconds(fireInterval);
				fire = false;
				animation["candle_down"].speed = 1;
				animation.Play("candle_down");
				if (particle != null) {
					particle.Stop();
				}
				
			} else if (!fire && withoutFireInterval != 0) {
				if (withoutFireInterval > 1 && particle != null) {
					yield return new WaitForSeconds(withoutFireInterval - 1);
					particle.Play();
					yield return new WaitForSeconds(1);
					particle.Clear();
					particle.Stop();

				} else {
					yield return new WaitForSeconds(withoutFireInterval);
				}
				fire = true;
				if (this.collider.enabled == false) {
					this.collider.enabled = true;
				}
				// Jumping to the clip's end and playing at speed -1 runs candle_down backwards,
				// which raises the flame.
				animation["candle_down"].time = animation["candle_down"].length;
				animation["candle_down"].speed = -1;
				animation.Play("candle_down");
			}

			yield return new WaitForSeconds(.1f);
		}
	}

	public bool isFire() {
		return fire;
	}

	void Update() {
		// Waiting for the animation to finish keeps the collider live while the candle is still
		// lowering.
		if (!fire && !animation.isPlaying && this.collider.enabled == true) {
			this.collider.enabled = false;
		}
	}
}
