using UnityEngine;

public class IceWorldWhiteBird : MonoBehaviour {
	
	public GameObject bird;
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Runs on every activation, such as each time the ice world opens.
	/// </summary>
	void OnEnable()
	{
		bird.GetComponent<Animator> ().SetBool ("IceWorldWhiteBirdAnimate",true);
		
	}
	// Update is called once per frame
	void Update () {
		

		
	}
}
