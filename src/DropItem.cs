/*
 * Models a pickup lying in the world that holds either a coin amount or an item ID, set through
 * setDrop. Start derives its level from the game stage and difficulty, and that level scales the
 * credits paid and the level of any generated item. Landing on terrain freezes it, and touching
 * the player trigger runs getItemEvent. DropItemManager calls processFade every frame; it does
 * nothing until startFade is called, then fades both glow renderers to transparent and raises
 * isDelFlag.
 */
using UnityEngine;

public class DropItem : MonoBehaviour {
	public int myContainItemType;
	public int myContainItemPara1;
	public string myContainItemID;
	public GameObject glow1;
	public GameObject glow2;
	bool isFade = false;
	protected Renderer myRenderer1;
	protected Renderer myRenderer2;
	public bool isDelFlag = false;
	protected Color myColorStart;
	protected Color myColorEnd;
	protected int myLevel;

	int myItemMaxLV;
	float myFadeDuration = 1.0f;

		// Use this for initialization
		void Start () {
		// Example: stage 3 with EnemyLVUPByStage 2, plus difficulty 1 with EnemyLvUpByDiff 4,
		// gives level 10. A setLevel call made before Start runs is overwritten here.
		myLevel = Game.getInstance().myGameStage*GlobalRes.EnemyLVUPByStage + Game.getInstance().getGameDiff()*GlobalRes.EnemyLvUpByDiff;
		isFade = false;
		animation.wrapMode = WrapMode.Loop;
		myRenderer1 = glow1.transform.GetComponentInChildren<MeshRenderer>();
		myRenderer2 = glow2.transform.GetComponentInChildren<MeshRenderer>();
		myFadeDuration = GlobalRes.ItemDisappearTime;
		}
		
	protected int getContainItemPara1(){
		return myContainItemPara1;
		}
		
		public void setLevel(int lv){
			myLevel = lv;
		}

	public bool isOverlap(Vector3 center, float radius){
		SphereCollider myCollider = GetComponent<SphereCollider>();
		if( myCollider  == null){
			return false;
		}
		// Squared distance is compared with the squared sum of both radii, so no square root is
		// needed. With radius 2 and collider radius 1 the limit is 9, and a centre exactly 3 away
		// counts as overlapping.
		float dist = (center.x-gameObject.transform.position.x)*(center.x-gameObject.transform.position.x)
					+ (center.y -gameObject.transform.position.y)*(center.y -gameObject.transform.position.y)
					+ (center.z-gameObject.transform.position.z)*(center.z-gameObject.transform.position.z);
		if(dist > (radius+myCollider.radius)*(radius+myCollider.radius)){
			return false;
		}
		return true;
		}	

	public void setDrop(int type ,int para, string itemID){
		myContainItemType = type;
		myContainItemPara1 = para;
		myContainItemID = itemID;
	}
	
	protected void fadeOutEvent(){
		isDelFlag = true;
	}
	
	void OnCollisionEnter(Collision collision){
		// Gravity, the box collider and velocity are all switched off, so the drop rests where it
		// touched the terrain.
		if(collision.gameObject.tag.CompareTo("Terrain") == 0){
			rigidbody.useGravity = false;
			BoxCollider myCollider = GetComponent<BoxCollider>();
			myCollider.enabled = false;
			rigidbody.velocity = Vector3.zero;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		// Once the drop has faded out or been collected, further player contact is ignored.
		if(isDelFlag)
			return;
		if(other.gameObject.tag.CompareTo("Player") == 0){
			getItemEvent();
		}
	}
	
	public void startFade(){
		if(isFade )
			return;
		isFade = true;
		myColorStart = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		myColorEnd = new Color(0.0f, 0.0f, 0.0f, 0.0f);
			}	
	
	public void processFade(){
		if(!isFade){
			return;
		}
		if(myFadeDuration > 0){
			// Color.Lerp clamps its factor to 0..1, so the glow stays fully opaque while more than
			// one second remains. With 0.3 seconds left, the factor is 0.7.
			myRenderer1.material.color = Color.Lerp(myColorStart, myColorEnd, 1.0f-myFadeDuration);
			myRenderer2.material.color = Color.Lerp(myColorStart, myColorEnd, 1.0f-myFadeDuration);
		}
		myFadeDuration -= Time.deltaTime;
		if(myFadeDuration <= 0){
			fadeOutEvent();
		}
		}
	
	void getItemEvent(){
		
		// While the main character's Status is 4, touching the drop does nothing and the drop
		// stays.
		if(MainChar.getInstance().Status == 4){
			return;
		}
		
		bool isGet = false;
		if(myContainItemType == DropItemManager.DROP_ITEM_TYPE_COIN){
			// Example: a value of 10 at level 5 with EnemyByLV 0.1 gives 10 × 1.5 = 15, truncated
			// to an int.
			int coin = (int)(myContainItemPara1*(1+myLevel*GlobalRes.EnemyByLV));
			MainCharStat.getInstance().usedOthercoin += coin;
			Game.getInstance().addCredit(coin);
			
			Game.getInstance().setFloatMessage(coin+" Credits", transform.position+new Vector3(0.0f, 1.5f, 0.0f), new Color(1.0f, 0.9f, 0.0f, 1.0f), GlobalRes.FONT_SIZE);
			isGet = true;
		}else{
			if(myContainItemID != null && !MainCharStat.getInstance().myInventory.isFull()){
				Item myItem = ItemRes.getInstance().getItemById(myContainItemID);
				// Next excludes its upper bound, so ran is 1–99. At level 20 the three bands give
				// 16–19, 20–23 and 24–27, before the floor of 5 and the helm/armor cap of 50.
				int ran = GlobalRes.m_rand.Next(1, 100);
				int itemLevel = 1;
				if(ran <= 60){
					itemLevel = GlobalRes.m_rand.Next((int)(myLevel*0.8f), myLevel);
				}
				else if(ran <= 90){
					itemLevel = GlobalRes.m_rand.Next(myLevel, (int)(myLevel*1.2f));
				}
				else{
					itemLevel = GlobalRes.m_rand.Next((int)(myLevel*1.2f), (int)(myLevel*1.4f));
				}
				itemLevel = Mathf.Max(itemLevel, 5);
				if(myItem.myCategory == (int)ItemRes.ITEM_HELM || myItem.myCategory == (int)ItemRes.ITEM_ARMOR)
					itemLevel = Mathf.Min(itemLevel, 50);
					
				myItem.myMaxLevel = itemLevel;
				// The item starts at 25–49 percent of its max level: max 20 at 30 percent gives
				// level 6.
				int myLevelPercent = GlobalRes.m_rand.Next(25, 50);
				int setLevel = (int)((float)myItem.myMaxLevel*(float)myLevelPercent/100);
				myItem.setLevel(setLevel, true);

				myItem.genNewItemProperty();
				
				isGet = MainCharStat.getInstance().myInventory.addItem(myItem);
				Game.getInstance().setFloatMessage(myItem.myName+"", transform.position+new Vector3(0.0f, 1.5f, 0.0f), GlobalRes.RARE_COLOR[myItem.myRareLevel], GlobalRes.FONT_SIZE);
			}else{
				Game.getInstance().setFloatMessage("Bag Full!!", transform.position+new Vector3(0.0f, 1.5f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), GlobalRes.FONT_SIZE);
			}
		}
		QuestManager.getInstance().updateRequestWhenItemAdd(true);
		if(isGet){
			SoundManager.getInstance().PlaySoundEffect("UI_05c", MainChar.getInstance().gameObject.transform.position);
			// The drop leaves the manager's lists first, so processDelete never reaches it again.
			DropItemManager.getInstance().deleteItemByClass(this);
			Destroy(gameObject);
			isDelFlag = true;	
		}

	}
}
