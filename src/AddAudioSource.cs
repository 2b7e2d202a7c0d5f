/*
 * Plays a given clip on the required AudioSource, then destroys the whole GameObject once the
 * clip's length in seconds has passed, so each object serves one playback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(AudioSource))]
public class AddAudioSource : MonoBehaviour {
	private AudioSource audioSource;
	 private void Awake() {
		audioSource = GetComponent<AudioSource>();
	}
	
	public void StartAudioSource(AudioClip clip) {
		audioSource.clip = clip;
		audioSource.Play();
		StartCoroutine(DestroyAudioSource(audioSource.clip.length));		
	}
	IEnumerator DestroyAudioSource(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Destroy(gameObject);
	}
}
