/*
 * Drifts a bird image across the screen and, when tapped, flies it off diagonally with a sound
 * before the drift resumes. FixedUpdate picks between the two motions by the movement flag, which
 * the tap handler sets and the fly-off clears.
 */
using UnityEngine;

public class Birds : MonoBehaviour {
   public GameObject bird;
    Vector2 startposition;
    Vector2 endposition;
    Vector2 movementEndPosition;
    public bool movement;
    AudioSource birdFly;
    float moveAmount;
    public float movespeed;
	
    void Awake(){

        birdFly=bird.GetComponent<AudioSource>();
        startposition=new Vector2(-1246,252);
        endposition=new Vector2(2026,252);

    }
	void OnEnable () {
	  bird.GetComponent<Animator>().SetBool("JungleBirdAnimate",true);
      SetStartEnd();
      movement=false;
      moveAmount=0;
	  
	}
	
	void FixedUpdate () {
        if(!movement)
        {
		     BirdMovement(); 
        }
        else
        {
        TapMovement();
        } 
		
	}
    void SetStartEnd()
    {
        bird.GetComponent<RectTransform>().anchoredPosition=startposition;


    }
    public void JungleWorldBirdButton()
    {
        movement=true;
        birdFly.Play();
    }
   void TapMovement()
   {
       // moveAmount grows every step and is added to both x and y, so the flight speeds up. With
       // movespeed 10 and a 0.02 fixed step, the bird moves 0.2, then 0.4, then 0.6 per axis.
       moveAmount+=Time.deltaTime*movespeed;
        bird.GetComponent<RectTransform>().anchoredPosition =new Vector2(bird.GetComponent<RectTransform>().anchoredPosition.x+moveAmount,bird.GetComponent<RectTransform>().anchoredPosition.y+moveAmount);
        if(bird.GetComponent<RectTransform>().anchoredPosition.y>1555)
        {
            moveAmount=0;
            movement=false;
        }

   }
	void BirdMovement()
    {
	    // Each step covers 0.2*deltaTime of the remaining distance, so the bird slows as it nears
	    // the end. Within 200 units it jumps back to the start.
	    bird.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(bird.GetComponent<RectTransform>().anchoredPosition, endposition, Time.deltaTime*0.2f);
       var distance= Vector3.Distance(bird.GetComponent<RectTransform>().anchoredPosition,endposition);
       if(distance<=200)
       {
           SetStartEnd();
       }
   
        
    }
	
}
