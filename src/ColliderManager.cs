/*
 * Keeps only the child collider objects near the player switched on: each frame, every collider
 * found at Start has its GameObject activated within 50 units of MainChar and deactivated beyond
 * that.
 */
using UnityEngine;

public class ColliderManager:MonoBehaviour {
	
	Collider[] myColliderList;
	private MainChar myChar;
	bool myInitFlag= false;
	// Use this for initialization
	void Start () {
		
		myColliderList = GetComponentsInChildren<Collider>();
		myChar = MainChar.getInstance();
		myInitFlag = true;
	}
	
	void Update () {
		if(!myInitFlag){
			return;
		}
		// Until MainChar exists, the loop is skipped and the lookup is retried on the next frame.
		if(myChar == null){
			myChar = MainChar.getInstance();
			return;	
		}
		
		foreach(Collider col in myColliderList){
			float dist = Vector3.Distance(myChar.transform.position, col.gameObject.transform.position);
			if(dist <50f){
				col.gameObject.SetActive(true);
			}else{
				col.gameObject.SetActive(false);
			}
		}
	}
}
