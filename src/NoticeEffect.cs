/*
 * Notice marker that plays its animation, hovers at a fixed offset from a target and turns toward
 * the first UI camera every frame.
 */
using UnityEngine;

public class NoticeEffect : MonoBehaviour {
	public Transform myTargetTranform;
	public Vector3 myOffset;
	
	private bool isAttached = false;
	
	public void attachTarget(GameObject parent,Vector3 offset){
        // A missing or destroyed target removes the marker at once.
        if (!parent){
            Destroy(gameObject);
            return;
        }
		myTargetTranform = parent.transform;
		myOffset = offset;
		transform.localPosition = myTargetTranform.position + myOffset;
		updatePos();
		transform.LookAt(Game.getInstance().camUI[0].transform);
		Animation chibi_anim = GetComponent<Animation>();
		chibi_anim.Play("Take 001_notice",PlayMode.StopAll);
		isAttached = true;
	}
	
	public void updatePos(){
		// If the target is destroyed later, the marker stays where it last was.
		if(!myTargetTranform)return;
		transform.localPosition = myTargetTranform.position + myOffset;
		
	}
	
	public void process(){
		
		transform.LookAt(Game.getInstance().camUI[0].transform);
		// Before attachTarget only the facing updates; once attached, roll is cleared to keep the
		// marker upright and it follows the target.
		if(!isAttached)return;
		
		Vector3 angle = transform.eulerAngles;
		angle.z =0;
		transform.eulerAngles = angle;
		
		updatePos();
	}

	// Update is called once per frame
	void Update () {
		process();
	}
}
