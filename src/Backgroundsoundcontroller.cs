/*
 * Cycles the background music through an array of clips on each button click. It shows the 1-based
 * number of the clip just started and fades that number out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Backgroundsoundcontroller : MonoBehaviour {
	public AudioClip[] gameplayBackgroundaudioclip;
	public AudioSource gameplayBackgroundAudioSource;
	public GameObject musictext;
    public Text musicnumber;

   
	public int audiocounter=0;
void Awake(){
	Button btn= GetComponent<Button>();
	if(btn!=null){
        btn.onClick.AddListener(()=>{OnClick();});
    }

}
	 public void OnClick () {

        GameplayBackgroundMusicButton();
    }

	IEnumerator FadeOutCR(){
       float duration = 1.5f;  // animation interval (in second)
        float currentTime = 0;
        while (currentTime < duration) {
            // Alpha restarts at 1 on each run, so every click makes the number fully visible again
            // before it fades over 1.5 seconds.
            float alpha = Mathf.Lerp(1, 0, currentTime / duration);
            musicnumber.color = new Color(musicnumber.color.r, musicnumber.color.g, musicnumber.color.b, alpha);
            currentTime += Time.deltaTime;
            yield return null;  // let the frame update
        }
		yield break;
	}


		public void GameplayBackgroundMusicButton(){
	
		
		musictext.SetActive(true);
		gameplayBackgroundAudioSource = GetComponent<AudioSource>();
		// With three clips, clicks play clips 0, 1 and 2 and display 1, 2 and 3; the counter then
		// returns to 0. An empty array shows 0 and plays nothing.
		if(audiocounter<gameplayBackgroundaudioclip.Length)
		{
			
			gameplayBackgroundAudioSource.clip=gameplayBackgroundaudioclip[audiocounter];

			gameplayBackgroundAudioSource.Play();
			audiocounter=audiocounter+1;
		    	
		}
		musictext.GetComponent<Text>().text =audiocounter.ToString();  
		if(audiocounter==gameplayBackgroundaudioclip.Length)
		{
			audiocounter=0; 
		}
		StartCoroutine("FadeOutCR");
	
	}


}
