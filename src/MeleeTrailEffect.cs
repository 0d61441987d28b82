/*
 * Shows or hides a weapon trail fixed to the equipped melee model. init links the trail's base to
 * the model and its tip to the model's child named trail01. enableEmit toggles visibility, and
 * reset unlinks the trail.
 */
using UnityEngine;

public class MeleeTrailEffect : MonoBehaviour {
	

	[SerializeField] private AnimationClip _animation;
	
	private AnimationState _animationState;
	
	[SerializeField] private int _start;
	[SerializeField] private int _end;
	
	private float _startN;
	private float _endN;
	
	private float _time;
	private float _prevTime;
	private float _prevAnimTime;
	
	public MeleeWeaponTrail _trail;
	
	
	private bool _firstFrame = true;
	
	private bool isEmitt = false;
	
	private MainChar mChar;
	
	
	void Start () {
		
	}
	public void init(MeleeWeaponTrail trailClass){
		_trail = trailClass;
		mChar = MainChar.getInstance();
		if(_trail == null )return;
		_trail._base = MainCharStat.getInstance().getEqList()[UIInventory.UI_MELEE].getModel().transform;
		_trail._tip = MainCharStat.getInstance().getEqList()[UIInventory.UI_MELEE].getModel().transform.Find("trail01");
		// Starts hidden until enableEmit turns it on.
		_trail.setVisible(false);
	}
	
	public void reset(){
		// Needs a trail from init; after this, enableEmit does nothing until init runs again.
		_trail._base = null;
		_trail._tip = null;
		_trail = null;
	}
	
	public void enableEmit(bool flag){
		// Only a change of state reaches the trail, and with no trail the state is left unchanged.
		if(flag == isEmitt ) return;
		if(_trail == null )return;
		isEmitt = flag;
		_trail.setVisible(isEmitt);
	}
	
	
	void Update () {
	}
	
}
