/*
 * Switches the GameObject it sits on on or off.
 */
using UnityEngine;


public class CommanderWindEff : MonoBehaviour {
	
	void enableEff(bool enable) {
		gameObject.SetActive(enable);	
	}
}
