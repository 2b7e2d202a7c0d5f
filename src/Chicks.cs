/*
 * Plays a chick's tap reaction, made of a sound, a squashed shadow and a short animation, and
 * undoes it after 0.8 seconds. When disabled, the chick is put back at a fixed position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Chicks : MonoBehaviour {

	public AudioSource chickSound;
   public  GameObject chick1;
	public GameObject shadow;
   public Sprite chicksprite;
   private Animation anim;
	void Awake () {

	}
	
	void OnDisable()
	{
		print(chick1.GetComponent<RectTransform>().anchoredPosition);
		print("i am disabled");
		chick1.GetComponent<RectTransform>().anchoredPosition =new Vector2(47,-136);
	}
	// Update is called once per frame
	void Update () {

	}
public void ChickButton(){
	if (!chickSound.isPlaying) {
		
							chickSound.Play();
						}
						// Each tap narrows the shadow by 0.2 on x. Taps within 0.8 seconds add up,
						// for example from 1 to 0.8 to 0.6, until a coroutine resets the scale to
						// 1.
						shadow.transform.localScale = new Vector3(shadow.transform.localScale.x -0.2f,shadow.transform.localScale.y , shadow.transform.localScale.z );
						chick1.GetComponent<Animator>().SetBool("ChickAnimate",true);
						StartCoroutine("EndChickAnimation");
}
	IEnumerator EndChickAnimation()
	{
		yield return new WaitForSeconds(0.8f);
					chick1.GetComponent<Animator>().SetBool("ChickAnimate",false);
					shadow.transform.localScale = new Vector3(1,1,1);
	}
}
