using UnityEngine;

public class AgentTail : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps the material colour but sets alpha to 0 at start.
		this.gameObject.renderer.material.color = new Color(this.gameObject.renderer.material.color.r,this.gameObject.renderer.material.color.g , this.gameObject.renderer.material.color.b , 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
