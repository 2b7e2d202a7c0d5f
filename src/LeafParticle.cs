using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Leaf particles for the main menu.
/// </summary>
public class LeafParticle : MonoBehaviour {
	ParticleSystem ps;
	public string sortingLayer;
	public int sortingOrder;
    public bool killAfterLifetime = true;

	void Start () {
		ps = GetComponent<ParticleSystem>();
		// The object destroys itself after 2 s when killAfterLifetime is set.
		if(killAfterLifetime)
        StartCoroutine("Kill");
		// The renderer draws in the named sorting layer, at the given order.
		ps.GetComponent<Renderer> ().sortingLayerName = sortingLayer;
		ps.GetComponent<Renderer> ().sortingOrder = sortingOrder;
	}

	IEnumerator Kill()
	{
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}
}
