/*
 * Keeps this camera 300 units above the main character on every physics step.
 */
using UnityEngine;

public class MiniMapCam : MonoBehaviour {

	void FixedUpdate () {
        Vector3 pos = MainChar.getInstance().gameObject.transform.position;
        transform.position = new Vector3(pos.x, pos.y + 300, pos.z);
	}
}
