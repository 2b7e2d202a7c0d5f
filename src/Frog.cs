/*
 * Keeps the frog in its idle animation and, on click, switches to the jump animation for 0.3
 * seconds with a jump sound, then returns to idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Frog : MonoBehaviour {
	public GameObject frog;
	public AudioSource frogJumpSound;
	// Use this for initialization
	void Start () {
	frog.GetComponent<Animator>().SetBool("FrogAnimate",true);
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void FrogButtonClick(){
	
	 frog.GetComponent<Animator>().SetBool("FrogAnimate",false);
						frog.GetComponent<Animator>().SetBool("FrogJumpAnimate",true);
						// The sound is not restarted while an earlier jump sound still plays, but
						// the animation switch always happens.
						if (!frogJumpSound.isPlaying) {

							frogJumpSound.Play();
						}
				
					StartCoroutine("EndFrogButton");
	}
	IEnumerator EndFrogButton()
	{
	yield	return new WaitForSeconds(0.3f);
						frog.GetComponent<Animator>().SetBool("FrogJumpAnimate",false);
						frog.GetComponent<Animator>().SetBool("FrogAnimate",true);

	}
	
}
