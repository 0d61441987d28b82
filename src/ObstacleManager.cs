/*
 * Keeps a singleton registry of obstacles as two parallel ArrayLists, holding GameObjects and
 * their Obstacle components at matching indices. init publishes the instance and registers every
 * object tagged Obstacle. process walks the lists, sends KillSelfEvent to dead obstacles, drops
 * entries whose component or object is gone, and runs process on the rest.
 */
using UnityEngine;
using System.Collections;

public class ObstacleManager {
	public static ObstacleManager _instance;
	public System.Collections.ArrayList myObstacleArray = new System.Collections.ArrayList();
	public System.Collections.ArrayList myObstacleClassArray = new System.Collections.ArrayList();
	
	
	/// <summary>
	/// Returns null until init has been called on some instance.
	/// </summary>
	public static ObstacleManager getInstance(){
		return _instance;	
	}
	
	public void init(){
		_instance = this;
		GameObject [] temp = GameObject.FindGameObjectsWithTag("Obstacle");
		for(int i=0;i<temp.Length;i++){
			if(temp[i].gameObject == null)continue;
			AddObstancle(temp[i]);			
			Obstacle obsClass = temp[i].GetComponent<Obstacle>();
			if(obsClass == null){
				Debug.Log("NO Class!!!! !!!");
			}
		}
	}
	
	public void AddObstancle(GameObject obj){
		myObstacleArray.Add(obj);	
		// An object with no Obstacle component is stored as a null entry, which the next process
		// call removes.
		Obstacle currentObstancle = obj.GetComponentInChildren<Obstacle>();
		myObstacleClassArray.Add(currentObstancle);		
	}
	
	public void removeObstancle(GameObject obj){
		// Removing by index keeps the two lists aligned; an object that is not registered is
		// ignored.
		int index = myObstacleArray.IndexOf(obj);
		if(index<0){
			return;	
		}
		
		myObstacleArray.Remove(obj);
		myObstacleClassArray.RemoveAt(index);
	}

	public void process(){
		int size = myObstacleClassArray.Count;
		
		Vector3 checkCheracterPos = Vector3.zero;
		if(MainChar.getInstance() != null){
			checkCheracterPos = MainChar.getInstance().transform.position;
		}
		
		// Iterating backwards lets RemoveAt drop entries without skipping the next one.
		for(int i=size-1; i>=0 ; i--){
			Obstacle current = (Obstacle)(myObstacleClassArray[i]);
			if(current != null && current.getIsDie()){
				current.gameObject.SendMessage("KillSelfEvent");
			}
			if(current == null || current.gameObject == null){
				myObstacleClassArray.RemoveAt(i);
				myObstacleArray.RemoveAt(i);
				continue;
			}
			
			float distance = Vector3.Distance(current.gameObject.transform.position, checkCheracterPos);
			current.process();
		}
	}
}
