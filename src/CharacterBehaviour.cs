/*
 * Turns a tappable character image into a two-state toggle. Each click on one of five listed
 * characters swaps its sprite, sets a clip, starts playback if the source is idle and spawns a
 * particle effect. The spawned effects are registered in the GameController's list.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Button))]
[RequireComponent(typeof(Image))]
public class CharacterBehaviour : MonoBehaviour {
	private int counter;
	private AudioSource audioSource;
	private Image characterImage;
	public GameController.Character characterName;
	public AudioClip[] clips;
	public Sprite[] sprites;
   public   GameObject particleEffect;
   public GameObject  musicalParticleEffect;
   private GameController controller;

	void Awake(){
		
// Needs a scene object named exactly "GameController"; Find returns null when there is none.
controller=GameObject.Find("GameController").GetComponent<GameController>();
		counter=0;
		audioSource=GetComponent<AudioSource>();
		characterImage=GetComponent<Image>();
		 Button button=GetComponent<Button>();
        if(button!=null){
            button.onClick.AddListener(()=>{OnClick();});
        }
	}
	 public void OnClick () {
		 
		 if(characterName ==GameController.Character.Harmonica || 
		 characterName==GameController.Character.Rabbit ||
		characterName==GameController.Character.Bear ||
		 characterName==GameController.Character.Penguin ||
		  characterName==GameController.Character.Duck )
		 { 
        ChangeCharacterProperty();
        musicalParticleEffect=Instantiate(particleEffect,this.transform.position,Quaternion.identity);
		
		
		// Each qualifying click adds one more effect object to the controller's list.
		controller.particleEffectgameobject.Add(musicalParticleEffect);
		 }
    }
	void ChangeCharacterProperty()
	{
		// The counter alternates 1, 0, 1 and so on, starting at 1 on the first click, so sprites
		// and clips need at least two entries.
		counter++;
		if(counter>1)
		{
			counter=0;
		}
		characterImage.overrideSprite=sprites[counter];

		if(characterName!= GameController.Character.Bear ||
		characterName!= GameController.Character.Rabbit||
		characterName!= GameController.Character.Duck||
		characterName!= GameController.Character.Penguin)
		audioSource.clip=clips[0];


		if(characterName == GameController.Character.Rabbit ||
		characterName==GameController.Character.Bear ||
		characterName==GameController.Character.Duck ||
		characterName==GameController.Character.Penguin)
		audioSource.clip=clips[counter];

		

		if(!audioSource.isPlaying){

			audioSource.Play();
		}
			
	}
}
