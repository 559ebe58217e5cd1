/*
 * Keeps the on and off labels for music, sound and accelerometer matched to the FDApp flags. Awake
 * sets both labels of each pair once. Update re-checks every frame and changes objects only when
 * the shown label disagrees with the flag, so exactly one label of each pair stays active.
 */
using UnityEngine;

public class FDSoundText : MonoBehaviour
{
	public tk2dTextMesh soundOn;
	public tk2dTextMesh soundOff;
	public tk2dTextMesh musicOn;
	public tk2dTextMesh musicOff;
	public tk2dTextMesh accelOn;
	public tk2dTextMesh accelOff;

	private void Awake()
	{
		// Both labels are set explicitly, so the starting state does not depend on how they were
		// saved in the scene.
		if (FDApp.music)
		{
			this.musicOff.gameObject.active = false;
			this.musicOn.gameObject.active = true;
		}
		else if (!FDApp.music)
		{
			this.musicOn.gameObject.active = false;
			this.musicOff.gameObject.active = true;
		}
		if (FDApp.sound)
		{
			this.soundOff.gameObject.active = false;
			this.soundOn.gameObject.active = true;
		}
		else if (!FDApp.sound)
		{
			this.soundOn.gameObject.active = false;
			this.soundOff.gameObject.active = true;
		}
		if (FDApp.accelerometer)
		{
			this.accelOn.gameObject.active = true;
			this.accelOff.gameObject.active = false;
		}
		else if (!FDApp.accelerometer)
		{
			this.accelOff.gameObject.active = true;
			this.accelOn.gameObject.active = false;
		}
	}

	private void Update()
	{
		this.UpdateText();
	}

	private void UpdateText()
	{
		if (FDApp.music)
		{
			// Only the On label's state is checked here, and the Off label is taken to be its
			// opposite, as Awake left it.
			if (!this.musicOn.gameObject.active)
			{
				this.musicOff.gameObject.active = false;
				this.musicOn.gameObject.active = true;
			}
		}
		else if (!FDApp.music && !this.musicOff.gameObject.active)
		{
			this.musicOn.gameObject.active = false;
			this.musicOff.gameObject.active = true;
		}
		if (FDApp.sound)
		{
			if (!this.soundOn.gameObject.active)
			{
				this.soundOff.gameObject.active = false;
				this.soundOn.gameObject.active = true;
			}
		}
		else if (!FDApp.sound && !this.soundOff.gameObject.active)
		{
			this.soundOn.gameObject.active = false;
			this.soundOff.gameObject.active = true;
		}
		if (FDApp.accelerometer)
		{
			if (!this.accelOn.gameObject.active)
			{
				this.accelOn.gameObject.active = true;
				this.accelOff.gameObject.active = false;
			}
		}
		else if (!FDApp.accelerometer && !this.accelOff.gameObject.active)
		{
			this.accelOff.gameObject.active = true;
			this.accelOn.gameObject.active = false;
		}
	}
}
