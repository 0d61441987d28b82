/*
 * A chest that idles closed and opens through doAction, which plays the opening sound and
 * animation. enableOpen switches to the open idle, starts a fade and drops loot once; fadeOutEvent
 * then destroys the chest. The drop is either coins or an item from a loot pack, and it is
 * recorded by stage and ID. A chest whose drop is already recorded starts opened and does not drop
 * again.
 */
using UnityEngine;

public class Chest : SceneObject {
	
	/// <summary>
	/// These are the animation clip names passed to CrossFade.
	/// </summary>
	protected static string OPEN = "Chest-open-idle";
	protected static string OPENING = "Chest-open1";
	protected static string CLOSE = "Chest-close-idle";
	
	public int moneyChance;
	
	public int myDropItemID;
	public int myDropItemStage;
	
	protected Animation myAnim;
	
	private bool isItemDroped;
	
	public int packageID = 1;
	
	void Start () 
	{			
		myAnim = GetComponent("Animation") as Animation;
		myAnim.CrossFade(CLOSE);
		init();	
		
		 
		// When the drop is already recorded, setting isItemDroped makes a later enableOpen skip
		// dropItem.
		if(MainCharStat.getInstance().checkDropItem(myDropItemStage,myDropItemID)){
			myAnim.CrossFade(OPENING);
			isActionFinsihed = true;
			isItemDroped = true;
		}
	
	}
	
	public override void init(){		
		base.init();
		myType = GlobalRes.AREA_CHEST;
		isItemDroped = false;	
		
		
		// A subclass hook that runs after the base state is reset.
		addInit();
	}
	
	protected virtual void addInit(){		
		
	}
		
	
	void OnCollisionEnter(Collision collision)
	{		
	}
	
	protected virtual void chestOpenEvent()
	{
		SoundManager.getInstance().PlaySoundEffect("BG_Props09",transform.position);
		myAnim.CrossFade(OPENING);
	}
	
	public virtual void enableOpen() 
	{
		myAnim.CrossFade(OPEN);	
		startFade();				
		dropItem();
		isItemDroped = true;
	}
	
	protected virtual void dropItem()
	{
		if(isItemDroped){
			return;
		}
		
		
		
		int type;
				
		int value = 0;
		string itemID = string.Empty;
		
		// moneyChance is a percentage; at 30, remainders 0 to 29 give coins.
		if(GlobalRes.m_rand.Next() % 100 < moneyChance){
			type = DropItemManager.DROP_ITEM_TYPE_COIN;
			// Gives between 50 and 69 coins.
			value = GlobalRes.m_rand.Next() % 20 + 50;
		}else {
						
						
			type = DropItemManager.DROP_ITEM_TYPE_ITEM;
			
			
			LootPackRes.LootPack_INFO lootInfo = LootPackRes.getInstance().getLootPackInfo(packageID);
			
			
			// An ID of -1 means no pack was found, so nothing drops and nothing is recorded.
			if(lootInfo.myID != -1){
				itemID = lootInfo.randomizeItem(0);											
				
			}
			else{
				
				
				return;
			}
			
			
			
		}
		
		// An item drop with an empty ID creates nothing and is not recorded.
		if(type == DropItemManager.DROP_ITEM_TYPE_ITEM && itemID.Length <= 0){			
			return;
		}
		DropItem item = DropItemManager.getInstance().createDropItem(type,transform.position,itemID);		
		item.setDrop(type,value,itemID);
		DropItemManager.getInstance().addItem(item);
		// Recording the drop makes Start open this chest on later loads.
		MainCharStat.getInstance().SetDropItem(myDropItemStage
			,myDropItemID);
	}
	
	protected override void fadeOutEvent ()
	{
		base.fadeOutEvent ();
		Destroy(gameObject);
	}
	
	public override bool doAction ()
	{
		// The chest opens only when the base class accepts the action.
		bool @bool = base.doAction ();
		if(@bool)
		{
			chestOpenEvent();
		}
		return @bool;
	}
}
