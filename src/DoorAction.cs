/*
 * Drives a door's open and close clips on the legacy Animation component. openAction and
 * closeAction play a sound, jump straight to the idle pose clips and record the state.
 * OpenDoorEvent and CloseDoorEvent are private and reached by name, as Door does through
 * SendMessage; they play the transition clips instead.
 */
using UnityEngine;

public class DoorAction : MonoBehaviour {
	
	public Animation mythisAnim;
	
	public int playTest;
	
	private static string DOOROPEN = "prop031-open-idle";
    private static string DOOROPENING = "prop031-open";
    private static string DOORCLOSE = "prop031-close-idle";
    private static string DOORCLOSEING = "prop031-close";
	
	private bool myIsDoorOpen;
	
	void Start () {
		if(mythisAnim== null){
			mythisAnim = (Animation)GetComponent("Animation");	
		}
	}
	
	public void openAction(){
		SoundManager.getInstance().PlaySoundEffect ("BG_Props10", this.transform.position);
		mythisAnim.Play(DOOROPEN, AnimationPlayMode.Stop);
		myIsDoorOpen = true;
	}
	
	public void closeAction(){
		SoundManager.getInstance().PlaySoundEffect ("BG_Props10", this.transform.position);
		mythisAnim.Play(DOORCLOSE, AnimationPlayMode.Stop);
		myIsDoorOpen = false;
	}
	
	void OpenDoorEvent(){
        Debug.Log("Open Door!! " + gameObject +" "+DOOROPENING);
        // The component is resolved here as well in case the message arrives before Start has run.
        if (mythisAnim == null)
        {
            mythisAnim = (Animation)GetComponent("Animation");
        }
        
        mythisAnim.Play(DOOROPENING, AnimationPlayMode.Stop);
	}
	
	void CloseDoorEvent(){
        if (mythisAnim == null)
        {
            mythisAnim = (Animation)GetComponent("Animation");
        }
        mythisAnim.Play(DOORCLOSEING, AnimationPlayMode.Stop);
	}
}
