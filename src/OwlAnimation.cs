/*
 * Animates an Image by cycling overrideSprite through idle frames every 0.2 s or fly frames every
 * 0.05 s, with isIdle choosing the cycle. StartFlyingAnim, reached through GameController's
 * OwlButton, acts only when the owl is idle: it starts the fly cycle, sets OwlMovement.isFlying
 * after a zero-second wait and plays the owl sound. OwlMovement calls StartIdleAnim when the
 * flight ends, and its StopAllCoroutines halts the fly cycle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class OwlAnimation : MonoBehaviour
{
	public GameObject gamecontroller;
	public Sprite[] idleSequence;
	public Sprite[] flySequence;

	Image thisImage;
	OwlMovement owlMovement;
	GameController gamecontrollerobj;
	int id;
	bool isIdle;

	void Awake ()
	{
		thisImage = GetComponent<Image>();
		owlMovement = GetComponent<OwlMovement>();
		StartIdleAnim();
	}

	void OnEnable ()
	{
		StartIdleAnim();
	}

	// Disabling stops the idle loop, so the next enable starts it again.
	void OnDisable ()
	{
		isIdle = false;
	}

	public void StartIdleAnim ()
	{
		if(!isIdle)
		{
			isIdle = true;
			id = 0;
			thisImage.overrideSprite = idleSequence[id];
			thisImage.SetNativeSize();

			StopAllCoroutines();
			StartCoroutine(IdleAnim());
		}
	}

	public void StartFlyingAnim ()
	{
		if(isIdle)
		{
			isIdle = false;
			id = 0;
			thisImage.SetNativeSize();

			StopAllCoroutines();
			StartCoroutine(FlyAnim());
			StartCoroutine (StartFlying ());
			gamecontroller.GetComponent<GameController> ().owl.GetComponent<AudioSource> ().Play ();
		}
	}
	IEnumerator StartFlying()
	{
		yield return new WaitForSeconds (0);
		owlMovement.isFlying = true;
	}
	IEnumerator IdleAnim ()
	{
		if(isIdle)
		{
			// Each step starts a new coroutine instead of looping. With four idle frames, the
			// index goes 1, 2, 3, then wraps at 4 back to 0.
			id ++;
			yield return new WaitForSeconds(0.2f);
			if(id >= idleSequence.Length)
			{
				id = 0;
			}
			thisImage.overrideSprite = idleSequence[id];
			thisImage.SetNativeSize();
			StartCoroutine(IdleAnim());
		}
		yield return 0;
	}

	IEnumerator FlyAnim ()
	{
		id ++;
		yield return new WaitForSeconds(0.05f);
		if(id >= flySequence.Length)
		{
			id = 0;
		}
		thisImage.overrideSprite = flySequence[id];
		thisImage.SetNativeSize();
		// StartIdleAnim stops the loop when the owl goes idle.
		if(!isIdle)
		{
			StartCoroutine(FlyAnim());
		}
	}
}
