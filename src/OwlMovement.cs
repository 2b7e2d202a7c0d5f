/*
 * Flies the owl on a round trip while isFlying is set: out from its Awake position to endPosition,
 * a jump to the mirrored x, then back to the start, where it stops and tells OwlAnimation to go
 * idle. OnEnable returns it to the start, grounded.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class OwlMovement : MonoBehaviour
{
	public GameObject gamecontroller;
	
	[HideInInspector]
	public bool isFlying;

	public Vector2 startPosition = new Vector2(0, 0);
	public Vector2 endPosition = new Vector2(0, 0);

	float moveAmount;

	RectTransform thisTransform;

	void Awake ()
	{
		moveAmount = 0;
		isFlying = false;
		thisTransform = GetComponent<RectTransform>();
		startPosition = thisTransform.anchoredPosition;
	}

	void OnEnable ()
	{
		moveAmount = 0;
		isFlying = false;
		thisTransform.anchoredPosition = startPosition; 	
		// A return leg cut short by disabling is dropped, so the next flight goes out again.
		if(endPosition == startPosition)
			endPosition = new Vector2(560, 913);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isFlying)
		{
			// The lerp factor rises by deltaTime/15 each frame and resets for each leg, so a leg
			// ends within about 15 s.
			moveAmount += Time.deltaTime / 15; // 15 SPEED
			thisTransform.anchoredPosition = Vector2.Lerp(thisTransform.anchoredPosition, endPosition, moveAmount);

			if(Vector2.Distance(thisTransform.anchoredPosition, endPosition) < 1)
			{
				thisTransform.anchoredPosition = endPosition;
				moveAmount = 0;
				if(endPosition == startPosition)
				{
					isFlying = false;
				    GetComponent<OwlAnimation>().StartIdleAnim();
					endPosition = new Vector2(560, 913);
				}
				else
				{
					// Example: on arriving at (560, 913) the owl reappears at (-560, 913) and
					// flies home from there.
					thisTransform.anchoredPosition = new Vector2(-thisTransform.anchoredPosition.x, thisTransform.anchoredPosition.y);
					endPosition = startPosition;
					GetComponent<AudioSource>().Play ();   
				}
			}
		}
	}
}
