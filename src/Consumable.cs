/*
 * Consumable item that applies its effect ID to the main character as a status each time one unit
 * is used.
 */
using UnityEngine;

public class Consumable : Item
{
	public float myCoolDown;
	public int myEffID;

	public Consumable (string Id, float cd, int effID){
		itemID = Id;
		myCoolDown = cd;
		myEffID = effID;
	}

	public override void init(){
		myQuantity = 1;
		myInventoryID = -1;
	}

	public bool useItem(){

		if(myQuantity <= 0){
			return false;
		}

		MainCharStat.getInstance ().useItemTimer++;
		myQuantity--;
		MainChar.getInstance ().addStatus (myEffID);
		SoundManager.getInstance ().PlaySoundEffect("UI_02b",MainChar.getInstance().gameObject.transform.position);

		// False means the last unit was just spent or none were left.
		return myQuantity>0;
	}
}
