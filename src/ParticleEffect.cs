/*
 * On start, sets the particle renderer's sorting layer and order; when killAfterLifetime is set,
 * it destroys its parent object one second later, taking this effect with it.
 */
using UnityEngine;
using System.Collections;

public class ParticleEffect : MonoBehaviour {
	
	ParticleSystem ps;
	
	public string sortingLayer;
	public int sortingOrder;
	public bool killAfterLifetime = true;
	// Use this for initialization
	void Start () {
		ps = GetComponent<ParticleSystem>();
		ps.GetComponent<Renderer> ().sortingLayerName = sortingLayer;
		ps.GetComponent<Renderer> ().sortingOrder = sortingOrder;
		if(killAfterLifetime)
			StartCoroutine("Kill");
	}
	
	IEnumerator Kill()
	{
		yield return new WaitForSeconds(1);
		Destroy (this.gameObject.transform.parent.gameObject);
	}


}
