/*
 * GenChest either skips, when this drop is already recorded, or picks a chest tier by weighted
 * chance. It then creates that tier's model at this object's position and facing. It copies the
 * package, money chance, drop keys and weapon level into the chest's ChestNormal component, then
 * destroys itself in either case.
 */
using UnityEngine;

public class ChestGenerater : MonoBehaviour {
	private bool isInit;
	
	/// <summary>
	/// Left at its default of 0, so the three tiers index chestName as 0, 1 and 2.
	/// </summary>
	private int CHEST_NORMAL;
	private int CHEST_SILVER = 1;
	private int CHEST_GOLD = 2;
	
	public int chanceForNormal;
	public int chanceForSilver;
	public int chanceForGold;
	
	private string[] chestName = {
		"Chest A","Chest B","Chest C"	
	};
	
	GameObject myChestBox;
	
	public int moneyChance;
	
	public int myNormalPackageId;
	public int mySilverPackageId;
	public int myGoldPackageId;
	
	public int myDropItemID;
    public int myDropItemStage;
	
	public int myWeaponMaxLevel;
	
	int chestID;
	
	public void GenChest(){			
		
		// An already recorded drop produces no chest at all.
		if(MainCharStat.getInstance().checkDropItem(myDropItemStage,myDropItemID)){
			Destroy(gameObject);
			return;
		}
		init();	
		isInit = true;	
		Destroy(gameObject);
	}
	
	private void init()
	{
		chestID = randomChest();
		
		string chestName = this.chestName[chestID];
		
		GameObject model = GeneralResourceManager.getInstance().getDropItemObject(chestName);
		myChestBox = Instantiate(model,transform.position,Quaternion.identity) as GameObject;
		
		myChestBox.transform.eulerAngles = transform.eulerAngles;
		// The chosen model must carry a ChestNormal component for the settings below.
		ChestNormal chestN = myChestBox.GetComponent<ChestNormal>();
		
		int packageID = 0;
		if(chestID == CHEST_NORMAL){
			packageID = myNormalPackageId;
		}
		else if(chestID == CHEST_SILVER){
			packageID = mySilverPackageId;			
		}else if(chestID == CHEST_GOLD)
		{
			packageID = myGoldPackageId;
		}
		
		chestN.packageID = packageID;
		chestN.moneyChance = moneyChance;
		chestN.myDropItemID = myDropItemID;
        chestN.myDropItemStage = myDropItemStage; 
		chestN.myWeaponMaxLevel = myWeaponMaxLevel;
	}
	
	private int randomChest()
	{
		// Weighted pick: with weights 60/30/10 the draw is 0 to 99, where under 60 gives normal,
		// 60 to 89 silver and 90 to 99 gold.
		int totalChance = chanceForNormal + chanceForSilver + chanceForGold;
		
		int random = GlobalRes.m_rand.Next(0,totalChance);
		
		if(random < chanceForNormal){
			return CHEST_NORMAL;
		}
		else if(random < chanceForNormal + chanceForSilver ){
			return CHEST_SILVER;
		}
		return CHEST_GOLD;
	}
	
	
	
	
}
