/*
 * Moves an ice-world bird in one of two modes, chosen by the movement flag. Normally it drifts
 * from (-1640, 231) toward (1840, 231) and restarts on reaching within 50 units of the end. After
 * IceWorldButtonClick it climbs up and to the right until y passes 1755, then drifts again from
 * wherever it stopped. OnEnable puts it back at the left start in drift mode.
 */
using UnityEngine;

public class IceWorldBird : MonoBehaviour {
	
	public GameObject bird;
	Vector2 startposition;
	Vector2 endposition;
	public bool movement;
	AudioSource birdFly;
	float moveAmount;
	public float movespeed;
	// Use this for initialization
	void Awake () {
		birdFly = bird.GetComponent<AudioSource> ();
		startposition = new Vector2 (-1640, 231);
		endposition = new Vector2 (1840, 231);
	}
	
	void OnEnable()
	{
		bird.GetComponent<Animator> ().SetBool ("IceWorldBirdAnimate",true);
		SetStartEnd();
		movement = false;
		moveAmount = 0;
	}
	void SetStartEnd()
	{
		bird.GetComponent<RectTransform> ().anchoredPosition = startposition;
	}
	// Update is called once per frame
	void FixedUpdate () {
		
		if (movement == false) {
			BirdMovement();
		}
		if (movement == true) {
			TapMovement ();
		}
	}

	void Update()
	{
	}
	public void IceWorldButtonClick()
	{
		movement = true;
		birdFly.Play();
	}
	void TapMovement()
	{

		// moveAmount grows every fixed step and is added to both axes, so the climb speeds up
		// along a 45-degree line.
		moveAmount += Time.deltaTime * movespeed;
		bird.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (bird.GetComponent<RectTransform> ().anchoredPosition.x + moveAmount, bird.GetComponent<RectTransform> ().anchoredPosition.y + moveAmount);
			
        if (bird.GetComponent<RectTransform> ().anchoredPosition.y > 1755)
		{
			moveAmount = 0;
			movement = false;
		}

	}
	void BirdMovement()
	{
		bird.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(bird.GetComponent<RectTransform>().anchoredPosition, endposition, Time.deltaTime * 0.2f);
		float distanceLeft = Vector3.Distance(bird.GetComponent<RectTransform>().anchoredPosition, endposition);
		if (distanceLeft <= 50) {
			SetStartEnd();
		}

	
	}
}
