/*
 * Keeps one StatusAttack per status type, storing type ID 1 to 23 at index ID minus 1, and mirrors
 * the running ones in myActiveStatusList. init fills the slots and must run before the other
 * methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StatusManager  {

	
	StatusAttack[] myStatusList = new StatusAttack[23];
	public ArrayList myActiveStatusList = new ArrayList();

	public StatusManager(){
	}

	public void init(){
		for(int i =0;i<23;i++){
			StatusAttack myNewStatus = new StatusAttack();
			myNewStatus.init(i+1,0,0f,0f);
			myStatusList[i] = myNewStatus;
		}
	}
	public void process(){
	}

	public bool isStatusActivate(int statusTypeID){
		return myStatusList[statusTypeID-1].isStatusHere();
	}
	public void addStatus(StatusRes.Status_Info sInfo){

		// A slot is added to the list only when it is not already active, which keeps a running
		// status from appearing twice.
		if(myStatusList[sInfo.myType- 1].isActive == false){
			myActiveStatusList.Add(myStatusList[sInfo.myType- 1]);
		}
		myStatusList[sInfo.myType- 1].myName = sInfo.myName;
		myStatusList[sInfo.myType- 1].setTexture(sInfo.myTex_Icon);
		myStatusList[sInfo.myType- 1].renew(sInfo.myLevel,sInfo.myDuration,sInfo.myValue);
		myStatusList[sInfo.myType- 1].isBuff = sInfo.isBuff;
	}
	public void clearStatus(int statusTypeID){
		myStatusList[statusTypeID -1].clearStatus();
		myActiveStatusList.Remove(myStatusList[statusTypeID -1]);
	}
	public void clearBadStatus(){
		for(int i =0;i<23;i++){
			// isBuff is false by default, so slots never given a status are cleared too; removing
			// a slot that is not in the list does nothing.
			if(myStatusList[i].isBuff == false){
				myStatusList[i].clearStatus();
				myActiveStatusList.Remove(myStatusList[i]);
			}
		}
	}
	public void clearAllStatus(){
	
		for(int i =0;i<23;i++){
			myStatusList[i].clearStatus();
		}
		myActiveStatusList.Clear();
	}
	public 	void setTimebyStatusInfo(StatusRes.Status_Info sInfo){
		myStatusList[sInfo.myType- 1].renew(sInfo.myLevel,sInfo.myDuration,sInfo.myValue);
	}
	public float getValuebyType(int typeID){
		return myStatusList[typeID -1].getValue();
	}
}
