/*
 * Runs the UI flow from a timed loading page to a main menu, a world-selection page and three
 * gameplay pages. It does this by toggling panel GameObjects and by setting Animator bools that
 * string-started coroutines clear after fixed delays. Start fills the cloud and fish position
 * lists and starts the loading timer; EndLoadingAnimation then shows the menu and begins a
 * repeating fish jump cycle. Choosing a world disables the world buttons while a short animation
 * plays, then a two-second coroutine swaps in the gameplay page and schedules repeating
 * interstitial ads; each home button undoes this. Update and FixedUpdate move the rats and the
 * ice-world cloud directly on their RectTransforms.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Holds the instance whose Awake ran last, giving static access to this controller.
	/// </summary>
	public static GameController main;
	public GameObject gameplaymode1;
	public GameObject gameplaymode2;
	public GameObject gameplaymode3;
	public GameObject modeselection;
	public GameObject mainmenu;
	public GameObject loadingpage;
	public GameObject rabbit1;
	public GameObject rabbit2;
	public GameObject rabbit3;
	public GameObject bear;
	public GameObject rat;
	public GameObject fish;
	public GameObject teddy;
	public GameObject sheal;
	public GameObject penguin;
	public GameObject owl;
	public GameObject modeselectionrat;
	public GameObject modeselectionowl;
	public GameObject modeselectioneyeball;
	public GameObject playbutton;
	public bool modeselectionratamincontrol;
	public bool ratanimationcontrol;
	public float moveSpeed;
	public float movespeedmodeselectionrat;
	public float movespeedCloud;
	/// <summary>
	/// Shared by both rat walks. Each frame's step is the running total, so motion speeds up; every
	/// stop or reset zeroes it.
	/// </summary>
	private float moveAmount;
	public bool owlAnimatecontrol;
	public bool loadingpagecontrol;
	public GameObject gameplaymodebg;
	public GameObject loadingfish;
	public GameObject piano;
	/// <summary>
	/// Two anchored spots off the left and right edges; setRandomStartAndEnd reads indices 0 and 1,
	/// so both must be added before it runs.
	/// </summary>
	private List<Vector2> cloudPosition = new List<Vector2>();
	public bool cloudAnimationcontrol;
	public GameObject jungleWorldbutton;
	public GameObject indoreWorldbutton;
	public GameObject iceWorldButton;
	public GameObject backButtton;
	/// <summary>
	/// Six jump spots; GetRandomFishPosition draws the fish smaller at the first three.
	/// </summary>
	private List<Vector2> fishPositions = new List<Vector2>();
	/// <summary>
	/// Relative rotations fed to Transform.Rotate: zero keeps the current facing and (0,180,0)
	/// flips it, so each jump's facing depends on the previous one.
	/// </summary>
	private List<Vector3> fishRotation = new List<Vector3>();
	public float owlmoveSpeed;
	public AudioSource fishjump;
	[HideInInspector]
	public Transform currentSelectedRid;
	public Sprite[] playbuttonclick;
	public Sprite blankFishSprite;
	public string moreAppLink;
	public GameObject leafParticle;
	/// <summary>
	/// The live leaf effect, spawned whenever the main menu is shown and destroyed by Playbutton.
	/// </summary>
	GameObject storeLeafParticle;
	public enum Character{Frog,Rabbit,Rat,Bear,Penguin,RabbitAnim,Duck,Teddy,Sheal,Harmonica}
	public GameObject xylophone;
	public List<GameObject> particleEffectgameobject = new List<GameObject>();
    public GameObject cloud;
	public GameObject cloud2;
	Vector2 startCloudPosition;
	Vector2 endCloudPosition;
	Vector2 position1;
	Vector2 position2;
	public Sprite[] cloudsprite;
	public GameObject jungleWorldBirds;
	public GameObject thunderEffect;
	public GameObject storethunderEffect;
	CharacterBehaviour characterbehaviour;
	public GameObject iceWorldWhiteBird;
	public GameObject chick1;
	public AudioSource cloudSound;
	/// <summary>
	/// Handles to each character's pending end-of-animation timer, kept so a repeat tap can stop
	/// the old timer before starting a new one.
	/// </summary>
	private IEnumerator penguincoroutine;
	private IEnumerator shealcoroutine;
	private IEnumerator teddycoroutine;
	GameObject canvas;
    // Use this for initialization

	void Awake () {
        main = this;
		// GetCurrentVisiblePage walks this object's children, so it relies on a scene object named
		// exactly Canvas.
		canvas = GameObject.Find("Canvas");
	
	}
	void  Start (){
        // These must be filled before setRandomStartAndEnd, at the end of Start, indexes them.
        cloudPosition.Add(new Vector2(-1744, 491));
        cloudPosition.Add(new Vector2(1806, 491));
        position1 = new Vector3(-1744, 491, 0);
        position2 = new Vector3(1806, 491, 0);

	
        // Replaces any inspector value with the fish's own AudioSource.
        fishjump = fish.GetComponent<AudioSource>();
		loadingpagecontrol = false;
		ratanimationcontrol = false;
		modeselectionratamincontrol = false;
		owlAnimatecontrol = false;


		fishPositions.Add (new Vector2 (-162, -16));
		fishPositions.Add (new Vector2 (-295, -30));
		fishPositions.Add (new Vector2 (441, -61));
		fishPositions.Add (new Vector2 (570, -188));
		fishPositions.Add (new Vector2 (-688, -423));
		fishPositions.Add (new Vector2 (622, -423));

		fishRotation.Add (new Vector3 (0, 0, 0));
		fishRotation.Add (new Vector3 (0, 180, 0));

		// The loading fish plays while EndLoadingAnimation waits five seconds before opening the
		// main menu.
		loadingfish.GetComponent<Animator> ().SetBool ("LodingfishAnimate",true);
		StartCoroutine ("EndLoadingAnimation");
		setRandomStartAndEnd ();

	}
	
	// Update is called once per frame
	void  Update (){
	    if (ratanimationcontrol == true)
		{
			// The step itself grows. With moveSpeed 60 and a steady 0.02 s frame, moveAmount gains
			// 1.2 per frame, so the rat moves 1.2, 2.4, 3.6 units and so on until it passes 7700.
			moveAmount += Time.deltaTime * moveSpeed;
			rat.GetComponent<RectTransform>().anchoredPosition = new Vector2(rat.GetComponent<RectTransform>().anchoredPosition.x + moveAmount, rat.GetComponent<RectTransform>().anchoredPosition.y);       

		}

		// Checked every frame, not only while moving. At x 7700 the rat returns to (-163, 98),
		// stops and clears its animation, so one RatButton tap gives one run.
		if(rat.GetComponent<RectTransform>().anchoredPosition.x >= 7700)
		{
		    ratanimationcontrol = false;
		    moveAmount = 0;
		    rat.GetComponent<RectTransform>().anchoredPosition = new Vector3(-163, 98, 0);
		    rat.GetComponent<Animator>().SetBool("RatAnimate", false);
		}

		if(modeselectionratamincontrol == true)
		{
			// Uses the same moveAmount as the rat above, but subtracts it, so this rat walks left.
			moveAmount += Time.deltaTime * movespeedmodeselectionrat;
			modeselectionrat.GetComponent<RectTransform>().anchoredPosition = new Vector2(modeselectionrat.GetComponent<RectTransform>().anchoredPosition.x - moveAmount, modeselectionrat.GetComponent<RectTransform>().anchoredPosition.y);       

		}

		// Once past x 125 it returns to (242, 230), ready for the next IndoreWorld choice.
		if(modeselectionrat.GetComponent<RectTransform>().anchoredPosition.x < 125)
		{
		    modeselectionratamincontrol = false;
		    moveAmount = 0;
		    modeselectionrat.GetComponent<RectTransform>().anchoredPosition = new Vector3(242, 230, 0);
		    modeselectionrat.GetComponent<Animator>().SetBool("ModeselectionratAnim", false);
		}

	}

    void FixedUpdate()
    {
        // The cloud drifts in fixed steps, and only after EndAnimationIceWorld has set this flag.
        if (cloudAnimationcontrol == true)
        {
            cloudMovement();

		}
    }
	/// <summary>
	/// Returns the name of the first active child of Canvas in hierarchy order, or null when none
	/// is active; with two active pages, only the earlier one is reported.
	/// </summary>
	public string GetCurrentVisiblePage() {
		
		RectTransform pagesHolder = canvas.GetComponent<RectTransform>();
		
		for (int i=0; i<pagesHolder.childCount; i++) {
			if (pagesHolder.GetChild(i).gameObject.activeSelf)
				return pagesHolder.GetChild(i).gameObject.name;
		}
		
		return null;
	}
	public void MoreAppButton()
	{
		Application.OpenURL(moreAppLink);
	}
	public void Rabbit1Button()
	{
		rabbit1.GetComponent<Animator>().SetBool("Rabbit1Animate", true);
		// The coroutine clears the bool after 0.5 s, so the animator sees a short pulse; rabbit2's
		// timer lasts one second.
		StartCoroutine ("EndAnimationRabbit1");
	}
	public void Rabbit2Button()
	{
		rabbit2.GetComponent<Animator>().SetBool("Rabbit2Animate", true);
		StartCoroutine ("EndAnimationRabbit2");
		
}
    public void RatButton()
    {
   		rat.GetComponent<Animator>().SetBool("RatAnimate", true);
		// No timer here: Update moves the rat and ends the run at x 7700.
		ratanimationcontrol = true;
}

    public void JungleWorld()
    {
       modeselectionowl.GetComponent<Animator>().SetBool("ModeselectionowlAnimate", true);
		StartCoroutine ("EndAnimationJungleWorld");
		// The world buttons and back button stay off for the two-second transition, so no second
		// world can be started; the matching home button turns them back on.
		DisableButtons (false);
   }
	public void IndoreWorld()
	{
		
		modeselectionrat.GetComponent<Animator>().SetBool("ModeselectionratAnim", true);
		// Starts the leftward walk in Update alongside the animation.
		modeselectionratamincontrol = true;
		StartCoroutine ("EndAnimationIndoreWorld");
		DisableButtons (false);
	}
	public void IceWorld()
	{
		modeselectioneyeball.GetComponent<Animator>().SetBool("EyeballAnimate",true);
		StartCoroutine("EndAnimationIceWorld");
		DisableButtons (false);
	}
	public void JungleWorldHomeButton()
	{
		// Destroys every listed effect still alive. Entries already destroyed compare equal to
		// null and are skipped, and the list itself keeps its entries.
		foreach (GameObject gameobject in particleEffectgameobject) {
			if(gameobject != null)
			{
				Destroy(gameobject);
			}
		}
		gameplaymode1.SetActive(false);
		modeselection.SetActive (true);
		DisableButtons (true);
		jungleWorldBirds.SetActive (false);
		// CancelInvoke with no name stops every pending Invoke on this component, including the
		// repeating InterstialAd scheduled on entry.
		CancelInvoke ();
	}
	public void IndoreHomeButton()
	{
		foreach (GameObject gameobject in particleEffectgameobject) {
			if(gameobject != null)
			{
				Destroy(gameobject);
			}
		}
		gameplaymode2.SetActive(false);
		modeselection.SetActive (true);
		modeselectionratamincontrol = false;
		// Both rats go back to their start spots and moveAmount is zeroed, so re-entering this
		// world begins from rest.
		modeselectionrat.GetComponent<RectTransform>().anchoredPosition = new Vector3(242, 230, 0);
		moveAmount = 0;
		DisableButtons (true);

		// second rat 
		ratanimationcontrol = false;
		moveAmount = 0;
		rat.GetComponent<RectTransform>().anchoredPosition = new Vector3(-163, 98, 0);
		rat.GetComponent<Animator>().SetBool("RatAnimate", false);
		// xylophone
		xylophone.SetActive (false);
		CancelInvoke ();
	}
	public void IceWorldHomeButton()
	{
		foreach (GameObject gameobject in particleEffectgameobject) {
			if(gameobject != null)
			{
				Destroy(gameobject);
			}
		}
		gameplaymodebg.SetActive (false);
		piano.SetActive (false);
		gameplaymode3.SetActive(false);
		modeselection.SetActive (true);
		DisableButtons (true);
		loadingpagecontrol = true;
		iceWorldWhiteBird.SetActive (false);
		CancelInvoke ();

    }

	public void ModeSelectionbackButton()
	{
		// Restores the menu look: default play sprite, blank fish, play animation and a new leaf
		// effect, whose handle Playbutton later destroys.
		playbutton.GetComponent<Image> ().overrideSprite = null;
		fish.GetComponent<Image> ().sprite = blankFishSprite;
		modeselection.SetActive(false);
		mainmenu.SetActive(true);
		playbutton.GetComponent<Animator> ().SetBool ("PlayAnimate", true);
		storeLeafParticle = Instantiate (leafParticle, new Vector3(0, 5.16f, 0), Quaternion.identity);
		// Called on both menu transitions, here and in EndPlayButton.
		Admob.Instance.ShowHideBanner ();
	}

	public void Playbutton()
	{
		Destroy (storeLeafParticle);
		fish.GetComponent<Animator> ().SetBool ("FishAnimate", false);
		playbutton.GetComponent<Animator> ().SetBool ("PlayAnimate", false);
		playbutton.GetComponent<Image> ().overrideSprite = null;
		fish.GetComponent<Image> ().overrideSprite = null;
		// EndPlayButton shows the pressed sprite, waits 0.5 s, then swaps the menu for world
		// selection.
		StartCoroutine ("EndPlayButton");
	}
	public void Teddybutton(){
		if (teddy.GetComponent<Animator> ().GetBool ("TeddyAnimate") == true) {
			teddy.GetComponent<Animator> ().SetBool("TeddyAnimate",false);		
		}
		// A repeat tap stops the pending timer first, or the older timer would end the new
		// animation early. Example: with taps at 0 s and 2 s, only the second timer remains, so
		// the animation ends at 4.5 s instead of 2.5 s.
		if (teddycoroutine != null) {
			StopCoroutine (teddycoroutine);
			teddycoroutine = null;
		}
		teddycoroutine = EndTeddyAnimation ();
		teddy.GetComponent<Animator> ().SetBool ("TeddyAnimate",true);
		StartCoroutine (teddycoroutine);
	}
	public void ShealButton(){
		if (sheal.GetComponent<Animator> ().GetBool ("ShealAnimate") == true) {
			sheal.GetComponent<Animator> ().SetBool("ShealAnimate",false);		
		}
		// Same restart rule as Teddybutton, with a one-second timer.
		if (shealcoroutine != null) {
			StopCoroutine (shealcoroutine);
			shealcoroutine = null;
		}
		shealcoroutine = EndShealAnimation ();
		sheal.GetComponent<Animator> ().SetBool ("ShealAnimate",true);
		StartCoroutine (shealcoroutine);
	}
	public void PenguinButton()
	{
		if (penguin.GetComponent<Animator> ().GetBool ("PenguinAnimate") == true) {
			penguin.GetComponent<Animator> ().SetBool("PenguinAnimate",false);		
		}
		// Same restart rule as Teddybutton, with a one-second timer.
		if (penguincoroutine != null) {
			StopCoroutine (penguincoroutine);
			penguincoroutine = null;
		}
		penguincoroutine = EndPenguinAnimation ();
		penguin.GetComponent<Animator> ().SetBool ("PenguinAnimate",true);
		StartCoroutine (penguincoroutine);
	}
	public void OwlButton()
	{
		// OwlAnimation ignores this while the owl is already flying.
		owl.GetComponent<OwlAnimation> ().StartFlyingAnim ();
	}
	public void Gameplay1musicButton()
	{
		gameplaymode1.GetComponent<AudioSource> ().Stop ();
	}
	public void Gameplay2musicbutton()
	{
		gameplaymode2.GetComponent<AudioSource> ().Stop ();
	}
	public void Gameplay3musicbutton()
	{
		gameplaymode3.GetComponent<AudioSource> ().Stop ();
	}

    public void Cloudbutton()
    {
		// Fetched from the cloud on each tap, replacing any inspector value.
		cloudSound = cloud.GetComponent<AudioSource> ();
		cloudSound.Play ();
        cloud.GetComponent<Animator>().SetBool("CloudAnimate", true);
		StartCoroutine("EndCloudAnimation");
	}
    private void setRandomStartAndEnd()
    {
        int randomNumber = UnityEngine.Random.Range(0, cloudPosition.Count);
        randomNumber = 0;
        if (randomNumber == 0)
        {
            cloud.GetComponent<Image>().overrideSprite = cloudsprite[0];
            startCloudPosition = cloudPosition[0];
            endCloudPosition = cloudPosition[1];
        }
        else
        {
            cloud.GetComponent<Image>().overrideSprite = cloudsprite[1];
            startCloudPosition = cloudPosition[1];
            endCloudPosition = cloudPosition[0];
        }
        // The cloud jumps to its start spot and takes one lerp step straight away.
        cloud.GetComponent<RectTransform>().anchoredPosition = startCloudPosition;
        cloudMovement();
    }
    private void cloudMovement()
    {
        // Each fixed step covers 0.01 × deltaTime of the remaining gap. At the default 0.02 s
        // fixed step that factor is 0.0002, so the 3550-unit trip shrinks geometrically and needs
        // about 10,900 steps, roughly 218 s, to come within 400.
        cloud.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(cloud.GetComponent<RectTransform>().anchoredPosition, endCloudPosition, Time.deltaTime * 0.01f);
        float distanceLeft = Vector3.Distance(cloud.GetComponent<RectTransform>().anchoredPosition, endCloudPosition);
        // A lerp never lands exactly, so arrival is taken as being within 400 units, after which
        // the trip restarts.
        if (distanceLeft <= 400)
        {
            setRandomStartAndEnd();
        }

    }
	IEnumerator Kill()
	{
		yield return new WaitForSeconds (0.5f);
		Destroy (storethunderEffect);
	}
	IEnumerator EndCloudAnimation()
	{
		yield return new WaitForSeconds (0.5f);
		cloud.GetComponent<Animator>().SetBool("CloudAnimate", false);
	}

   	IEnumerator EndAnimationRabbit1()
	{
		yield return new WaitForSeconds (0.5f);
		rabbit1.GetComponent<Animator>().SetBool("Rabbit1Animate", false);
	}
	IEnumerator EndAnimationRabbit2()
	{
		yield return new WaitForSeconds (1f);
		rabbit2.GetComponent<Animator>().SetBool("Rabbit2Animate", false);
	}
	IEnumerator EndAnimationJungleWorld()
	{
		// After the two-second owl animation, the selection page gives way to the jungle page and
		// its birds.
		yield return new WaitForSeconds (2f);
		modeselectionowl.GetComponent<Animator>().SetBool("ModeselectionowlAnimate", false);
		modeselection.SetActive(false);
		gameplaymode1.SetActive(true);
		jungleWorldBirds.SetActive (true);
	    // The first ad comes after 300 s, then one every 300 s, until a home button's
	    // CancelInvoke; each entry schedules it afresh.
	    InvokeRepeating("InterstialAd",300,300);  
	}
	IEnumerator EndAnimationIndoreWorld()
	{
		yield return new WaitForSeconds (2f);
		modeselectionrat.GetComponent<Animator>().SetBool("ModeselectionratAnim", false);
		modeselection.SetActive(false);
		gameplaymode2.SetActive(true);
		xylophone.SetActive (true);
	   InvokeRepeating("InterstialAd",300,300);  

	}
	IEnumerator EndAnimationIceWorld()
	{
		yield return new WaitForSeconds (2f);
		piano.SetActive (true);
		modeselectioneyeball.GetComponent<Animator>().SetBool("EyeballAnimate", false);
		modeselection.SetActive(false);
		gameplaymode3.SetActive(true);
		gameplaymodebg.SetActive (true);
		piano.SetActive (true);
		// Lets FixedUpdate start moving the cloud.
		cloudAnimationcontrol = true;
		iceWorldWhiteBird.SetActive (true);
	    InvokeRepeating("InterstialAd",300,300);  

	}
	IEnumerator EndAnimationFish()
	{
		// Five seconds of jumping and five seconds still, then PlayFishAnim starts the next jump,
		// so each cycle takes ten seconds.
		yield return new WaitForSeconds (5f);
		fish.GetComponent<Animator>().SetBool("FishAnimate", false);
		yield return new WaitForSeconds(5f);
		PlayFishAnim ();
	}
	IEnumerator EndPlayButton()
	{
		// The fish is silenced and the pressed play sprite is shown during the 0.5 s delay.
		fishjump.Stop ();
		playbutton.GetComponent<Animator> ().SetBool ("PlayAnimate", false);
		playbutton.GetComponent<Image> ().overrideSprite = playbuttonclick[0];
	
		yield return new WaitForSeconds (0.5f);
		modeselection.SetActive(true);
		mainmenu.SetActive(false);
        Debug.Log("Main Menu : " + mainmenu.activeSelf);
        Admob.Instance.ShowHideBanner ();

    }
	IEnumerator EndTeddyAnimation(){
		
		yield return new WaitForSeconds(2.5f);
		teddy.GetComponent<Animator>().SetBool("TeddyAnimate",false);	
	}
	IEnumerator EndShealAnimation(){
		
		yield return new WaitForSeconds(1f);
		sheal.GetComponent<Animator>().SetBool("ShealAnimate",false);
	}
	IEnumerator EndPenguinAnimation(){
		yield return new WaitForSeconds(1f);
		penguin.GetComponent<Animator>().SetBool("PenguinAnimate",false);		
	}
	IEnumerator EndLoadingAnimation(){
		yield return new WaitForSeconds(5f);
	
		loadingpagecontrol = true;
		loadingfish.GetComponent<Animator>().SetBool("LodingfishAnimate",false);
		loadingpage.SetActive(false);
		mainmenu.SetActive(true);
        Debug.Log("Mode Selection : " + mainmenu.activeSelf);
        PlayFishAnim ();	
		playbutton.GetComponent<Animator> ().SetBool ("PlayAnimate",true);

		// Spawned at world position (0, 5.16, 0); the stored handle lets Playbutton remove it.
		storeLeafParticle = Instantiate (leafParticle, new Vector3(0, 5.16f, 0), Quaternion.identity);
	}
	void PlayFishAnim()
	{
		fishjump.Play ();
		// The position is picked first because GetRandomFishPosition also sets the scale; Rotate
		// then adds to the current rotation instead of replacing it.
		fish.GetComponent<RectTransform> ().anchoredPosition = GetRandomFishPosition ();
		fish.transform.Rotate (GetRandomFishRotation ());
		fish.GetComponent<Animator> ().SetBool ("FishAnimate",true);
		StartCoroutine ("EndAnimationFish");
	}
	Vector2 GetRandomFishPosition()
	{
		int indexPos = UnityEngine.Random.Range (0, fishPositions.Count);
		// Random.Range with int bounds excludes the upper bound, so indices run 0 to 5: spots 0 to
		// 2 get scale 0.85 and spots 3 to 5 get full size.
		if (indexPos == 0 || indexPos == 1 || indexPos == 2) {
			fish.GetComponent<RectTransform> ().localScale = new Vector3 (0.85f, 0.85f, 1);	
		}
		else
		{
			fish.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);	
		}
		return fishPositions [indexPos];
	}
	Vector3 GetRandomFishRotation()
	{
		int index = UnityEngine.Random.Range (0, fishRotation.Count);
		return fishRotation [index];
	}
	/// <summary>
	/// Sets all four selection-page buttons together: false during a world transition, true on
	/// return.
	/// </summary>
	public void DisableButtons(bool state)
	{
		jungleWorldbutton.GetComponent<Button> ().interactable = state;
		indoreWorldbutton.GetComponent<Button> ().interactable = state;
		iceWorldButton.GetComponent<Button> ().interactable = state;
		backButtton.GetComponent<Button>().interactable = state;
	}
	public void InterstialAd()
	{
		Admob.Instance.ShowInterstitialAd ();
	}
}
