/*
 * Tracks live drops in two index-aligned lists: each DropItem and its remaining lifetime in
 * seconds, which starts at 30. init must run first so getInstance returns this object.
 * createDropItem only spawns a prefab, and the caller must pass the result to addItem for it to
 * fade and expire. process, called each frame, advances fades and timers and destroys drops whose
 * time has run out.
 */
using UnityEngine;
using System.Collections;

public class DropItemManager {

	public static DropItemManager _instance; 
	
	public static int DROP_ITEM_TYPE_COIN = 1;
	public static int DROP_ITEM_TYPE_ITEM = 2;
	
	public ArrayList myDropItemArray = new ArrayList();
	public ArrayList myDropItemTimerArray = new ArrayList();

	public static DropItemManager getInstance(){
		return _instance;
	}
	
	public void init(){
		_instance = this;
	}
	
	public DropItem createDropItem(int type, Vector3 pos, string ItemID){
		GameObject prefab = null;
		
		if(type == DROP_ITEM_TYPE_COIN){
			prefab = LootPackRes.getInstance().myDropItemModelList[ItemRes.ITEM_CREDIT];
		}else{
			Item itm =	ItemRes.getInstance().getItemById(ItemID);
			int idx = itm.myCategory;
			if(idx >= LootPackRes.getInstance().myDropItemModelList.Length)
				idx = 6;
			prefab = LootPackRes.getInstance().myDropItemModelList[idx];
		}
		GameObject gameObjectAndScript = (GameObject) Object.Instantiate(prefab, pos, Quaternion.identity);
		return gameObjectAndScript.GetComponent<DropItem>();
	}
	public void addItem(DropItem dItem){
		myDropItemArray.Add(dItem);
		myDropItemTimerArray.Add(30.0f);
	}
	
	public void delItem(int i){
		DropItem myItm = (DropItem)myDropItemArray[i];
		myDropItemArray.RemoveAt(i);
		myDropItemTimerArray.RemoveAt(i);
		Object.DestroyObject(myItm.gameObject);
		}

	public void deleteItemByClass(DropItem itemClass){
		// Every removal takes the same index from both lists; otherwise later timers would belong
		// to the wrong drop.
		for(int i = myDropItemArray.Count-1; i>=0; i--){
			if(itemClass == myDropItemArray[i]){
				myDropItemArray.RemoveAt(i);
				myDropItemTimerArray.RemoveAt(i);
				Object.DestroyObject(itemClass.gameObject);
				return;
			}
		}
		}

	/// <summary>
	/// Unlike the other removals, this one leaves the game object alive.
	/// </summary>
	public void delItemWithClass(DropItem itm){
		int index = myDropItemArray.IndexOf(itm);
		if(index < 0 || index >= myDropItemArray.Count){
			UnityEngine.Debug.Log("index!!: "+index);
			return;
		}
			myDropItemArray.Remove(itm);
			myDropItemTimerArray.RemoveAt(index);
		
		}
	
	public void process(){
		processDelete();
	}

	void processDelete(){
		// Walking backwards lets delItem remove entry i without shifting entries not yet visited.
		// A timer that reaches zero is only removed on the following pass.
		for(int i=myDropItemArray.Count-1; i>=0; i--){
			DropItem myDropItem = (DropItem)myDropItemArray[i];
			myDropItem.processFade();
			
			float myItemTime = (float)myDropItemTimerArray[i];
			if(myItemTime > 0){
				myItemTime -= Time.deltaTime;
				myDropItemTimerArray[i] = myItemTime;
			}else
				delItem(i);
			}

	}
}
