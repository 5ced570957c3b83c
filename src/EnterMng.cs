/*
 * Runs the entry screen: enabling it swaps the main music for the entry music, fades the screen in
 * over two seconds, turns clicks back on and starts a looping title pulse. The start button hands
 * off to the main view, and the music button toggles global audio.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnterMng : MonoBehaviour
{
	public tk2dSprite spriteMusic;
	public GameObject tweenScaleObj;

	private void OnEnable ()
	{
		print (SoundMng.Instance);
		SoundMng.Instance.Stop (SoundMng.soundName.bg_main);
		SoundMng.Instance.Play (SoundMng.soundName.bg_enter);
		iTween.FadeFrom (gameObject, 0, 2f);
		CanClickMng.Instance.Enable_Click ();
		StartCoroutine ("AnimateTitle");
	}

	private void Btn_Start_CLick ()
	{
		SoundMng.Instance.Play (SoundMng.soundName.button);
		ViewMng.Instance.EnterToMain ();
		CanClickMng.Instance.Disable_Click ();
	}

	private void Btn_Music ()
	{
		// The flag, icon and AudioListener pause are flipped together, so the icon shows whether
		// audio is paused.
		if (GlobelData.canPlayMusic) {
			GlobelData.canPlayMusic = false;
			spriteMusic.SetSprite ("soundoff");
			AudioListener.pause = true;
		} else {
			GlobelData.canPlayMusic = true;
			spriteMusic.SetSprite ("sound");
			AudioListener.pause = false;
		}
	}

	IEnumerator AnimateTitle ()
	{
		iTween.ScaleTo (tweenScaleObj, new Vector3 (1.051f, 1.051f, 1f), 2f);
		yield return new WaitForSeconds (2f);
		iTween.ScaleTo (tweenScaleObj, new Vector3 (1, 1, 1), 2f);
		yield return new WaitForSeconds (2f);
		// Restarting after each four-second grow-and-shrink cycle keeps the title pulsing for as
		// long as the object stays active.
		StartCoroutine ("AnimateTitle");
	}
}
