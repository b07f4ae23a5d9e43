/*
 * Starts this object's particle system if it is idle and puts its renderer on the chosen sorting
 * layer and order.
 */
using UnityEngine;

public class Particle : MonoBehaviour {

	public string sortingLayerName;
	public int sortingOrder;
	
	// Use this for initialization
	void Start () {
	
		if (!particleSystem.isPlaying) {
			particleSystem.Play();
		}
		
		particleSystem.renderer.sortingLayerName = sortingLayerName;
		particleSystem.renderer.sortingOrder = sortingOrder;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
