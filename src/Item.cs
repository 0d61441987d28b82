/*
 * Holds one item's data: category, stack quantity, color materials, rarity, bonuses, level and
 * familiarity. Rarity decides how many bonus slots, from 0 to 4, are filled. randomBonusSkill
 * draws the bonus IDs, and setLevel rebuilds their values by replaying levelUpValue once per
 * level. gainExp adds familiarity against the exponential getExpNeed and calls levelUp, which
 * applies one level of growth. setMaterial binds model materials to three color slots, and getCost
 * scales price with level and quantity.
 */
using UnityEngine;

public class Item
{
	public int myCategory = -1;
	public int myType = -1;
	public string itemID = null;
	public string myName = null;
	public int myCost = -1;
	public int myMaxQuantity = -1;
	public int myQuantity = -1;
	public int myInventoryID = -1;
	public int mainColor = 0;
    public Material[] myColorMaterial = new Material[3];
	public UnityEngine.Color[] color = new UnityEngine.Color[3];
	public int myModelID = -1;
	public int myLevel = 0;
	public string myIconName = null;
	public bool isShowHair = false;

		
	public int[] myReq = new int [6];
	public int[] myBasicReq = new int [6];
	protected GameObject myModel;

	public string materialName = null;
	
	public string myDesc = null;

	public int myForm = 0;
	public int myRareLevel = 0;
	public int myFamiliarity = 0;
	public int []myBonusList = new int[4];
	public float []myBonusValueList = new float[ItemBonusRes.myTotalItemBonus];
	public int numOfBonus = 0;
	public int myMaxLevel = 0;
	
	public int myUniqueID = 0;
	public int myItemIsNew = 0;
	
	protected string[] matType = {"b", "c", "d"};

	protected MeshRenderer[] myRender;
	
	protected bool myIsEnableCheckRender = true;
	public float myRarebonus = 0.0f;
	
	public virtual void init(){
		for(int i=0; i<2; i++){
			myColorMaterial[i] = null;
		}
		
		myQuantity = myMaxQuantity;
		myInventoryID = -1;
		
		for(int i=0; i<myBonusList.Length; i++){
			myBonusList[i] = 0;
		}
		
		genNewItemProperty();
		myLevel = 0;
		myRarebonus = 0;
	}
	
	public virtual GameObject getModel(){
		return null;
	}
	
	public virtual void setMaterial(){
		if(myModel == null)
			return ;
		if(materialName == null){
			return;
		}
		
		// 增加例外狀況!!
		if(myCategory <= ItemRes.ITEM_RANGE){
			if(myModel.renderer == null)
				return ;
		}
		
		//if this model has any materials
		foreach (Renderer everyRend in myModel.GetComponentsInChildren<Renderer>() ) {
            foreach (Material everyMat in everyRend.materials) {

                // A material whose name contains materialName followed by b, c or d is bound to
                // color slot 0, 1 or 2 and immediately tinted with that slot's stored color.
                for (int i = 0; i < 3; i++)
                {
                    string with = materialName + matType[i];

                    if (everyMat.name.Contains(with))
                    {
                        myColorMaterial[i] = everyMat;

                        setColor(i, color[i]);
                    }
                }
			}
        }
	}
	
	
	protected void setColor(int colorID, Color col){
		if(myColorMaterial == null)
			return;
		myColorMaterial[colorID].color = col;   
		myColorMaterial[colorID].SetColor("_TintColor",col);                                            
		color[colorID] = col;	
		}

	public void setitemColor(Color col){
		if(myColorMaterial[mainColor] != null){
			myColorMaterial[mainColor].color = col;
			myColorMaterial[mainColor].SetColor("_TintColor",col); 
		}
		// The color is stored even when no material is bound yet, so a later setMaterial applies
		// it.
		color[mainColor] = col;
		}
	
	public virtual void loadModel(){
		// setRender iterates myRender, so loadModel must run before it.
		myRender = myModel.GetComponentsInChildren<MeshRenderer>();
		}

	public bool isFull(){
		return myQuantity >= myMaxQuantity;
		}
	
	public int addQuantity(int num){
		int extraQua = 0;
		myQuantity += num;
		// Returns the overflow: quantity 8 of 10 plus 5 reaches 13, is clamped to 10, and 3 is
		// returned.
		extraQua  = myQuantity-myMaxQuantity;
		if(extraQua >0 ){
			myQuantity = myMaxQuantity;
			}else{
			extraQua  = 0;	
			}
		return extraQua;
		}
	
	public Texture2D getIconTexture(){
		if(myIconName == null)
			return null;
		
		// For IDs starting with m, the rest is parsed as a number, and int.Parse throws if it is
		// not one. IDs 42–44 and 51–55 get _m0 for the pioneer class or _f0 otherwise, followed by
		// a tier digit, so m43 gets _f02. The suffix is written into myIconName itself, and the
		// length checks skip it once the name reaches 10 or 16 characters.
		if(itemID[0].CompareTo('m') == 0){
			string backString = itemID.Substring(1);
			int ItemIntID = int.Parse(backString);
			
			if(ItemIntID>=42 && ItemIntID <= 44){
				string genderBack = "_f0";
				if(MainCharStat.getInstance().myClassID == GlobalRes.CLASS_PIONEER_ID)
					genderBack = "_m0";

				int levelBack = ItemIntID - 41;
				
				if(myIconName.Length<10)
				{
				myIconName += (genderBack +levelBack.ToString());
				}
			}else if(ItemIntID>=51 && ItemIntID <= 55){
				string genderBack = "_f0";
				if(MainCharStat.getInstance().myClassID == GlobalRes.CLASS_PIONEER_ID)
					genderBack = "_m0";

				int levelBack = ItemIntID - 50;
				
				if(myIconName.Length<16)
				{
				myIconName += (genderBack +levelBack.ToString());
				}
				}
			
			}
		return GeneralResourceManager.getInstance().getItmIconTex(myIconName);
		}
	
	public Texture2D getBtnTexture(){
		if(myIconName == null)
			return null;
		// The first five characters of the icon name are replaced by btn_item_, so the name needs
		// at least five characters.
		string iconStr = "btn_item_"+myIconName.Substring(5);
		return GeneralResourceManager.getInstance().getItmBtnTex(iconStr);
		}

	public void setenableCheckRender(bool enableFlag){
		if(myIsEnableCheckRender == enableFlag)
			return;
		myIsEnableCheckRender = enableFlag;
		}	
	public virtual void setRender(bool flag){
		if(!myModel)
			return ;
		MeshRenderer myMeshRender = myModel.GetComponent<MeshRenderer>();
		// The root object is only deactivated when it has its own MeshRenderer; the renderers
		// cached by loadModel are toggled either way.
		if(myMeshRender){
			myMeshRender.enabled = flag;
			myModel.SetActive(flag);
			}	
		
		foreach (MeshRenderer each in myRender) {
			each.enabled = flag;
		}
		}
	
	public virtual void genNewItemProperty(){
		// Only categories up to ITEM_ARMOR get rarity and bonuses.
		if(myCategory > ItemRes.ITEM_ARMOR)
			return;
		randomRareLevel();
		randomBonusSkill();
		}

	
	public virtual void reCraft(){
		randomRareLevel();
		randomBonusSkill();
		}
	
	public virtual void randomBonusSkill(){
		if(myCategory > ItemRes.ITEM_ARMOR ||myCategory < 0)
			return;
		// Values are cleared, and each slot draws an ID and adds its basic value, so an ID drawn
		// twice stacks. setLevel then replays per-level growth on top.
		resetBonus();
		for(int i=0; i<numOfBonus; i++){
			myBonusList[i] = ItemBonusRes.getInstance().randomBonus(myCategory);
			myBonusValueList[myBonusList[i]] += ItemBonusRes.getInstance().getBasicValue(myBonusList[i]);
			}
		Debug.Log("Tester 1:"+myLevel);
		setLevel(myLevel, false);
		Debug.Log("Tester 2:"+myLevel);
		}
	
	public virtual void levelUpValue(){
		if(myCategory > ItemRes.ITEM_ARMOR ||myCategory < 0)
			return;
		for(int i=0; i<numOfBonus; i++){
			// A slot holding bonus ID 0 gets no growth.
			if(myBonusList[i] == 0)
				continue;
			if(myLevel == 0){
				myBonusValueList[myBonusList[i]] = ItemBonusRes.getInstance().getItemBonusInfoByID(myBonusList[i]).myBasicValue;
				continue;
			}
			// Each level adds the bonus's level rate times its basic value. Every fifth level adds
			// a random 0–99 percent of its level-5 bonus, so replaying the levels rerolls that
			// share.
			myBonusValueList[myBonusList[i]]+=ItemBonusRes.getInstance().getLvRate(myBonusList[i])*ItemBonusRes.getInstance().getBasicValue(myBonusList[i]);
			if(myLevel%5 == 0){
					float lvFiveBonus = GlobalRes.m_rand.Next(0,100);
					lvFiveBonus = lvFiveBonus*ItemBonusRes.getInstance().getLv5Bonus(myBonusList[i])/100;
					myBonusValueList[myBonusList[i]]+=lvFiveBonus;
				}
			}
		}

	public void setBonusValueByLevel(){
		// Replays growth from level 1 up to the current level, so bonus values must already hold
		// their basic values when this is called.
		int des = myLevel;
		myLevel = 0;
		for(int i=0; i<des; i++){
			myLevel++;
			levelUpValue();
			}
		}

	public virtual void setRareBonus(){
	}

	public virtual void testSetRareLevel(int rare){
		if(myCategory > ItemRes.ITEM_ARMOR ||myCategory < 0)
			return;
		myRareLevel = rare;
		// Uses the same rarity-to-slot mapping as randomRareLevel, but values are set to the basic
		// value with no level growth replayed.
		if(myRareLevel == ItemRes.RARE_NORMAL){
			numOfBonus = 0;
		}else if(myRareLevel == ItemRes.RARE_FINE){
			numOfBonus = 1;
		}else if(myRareLevel == ItemRes.RARE_MASTER){
			numOfBonus = 2;
		}else if(myRareLevel == ItemRes.RARE_ARTISTIC){
			numOfBonus = 3;
		}else if(myRareLevel == ItemRes.RARE_PERFECT){
			numOfBonus = 4;
		}
		resetBonus();
		for(int i=0; i<numOfBonus; i++){
			myBonusList[i] = ItemBonusRes.getInstance().randomBonus(myCategory);
			myBonusValueList[myBonusList[i]] = ItemBonusRes.getInstance().getBasicValue(myBonusList[i]);
		}
	}
	
	public virtual void randomRareLevel(){
		// numOfBonus starts as the raw rarity, so a rarity outside the five listed keeps that
		// number as its slot count.
		numOfBonus = myRareLevel = ItemBonusRes.getInstance().randomRareLevel();
		if(myRareLevel == ItemRes.RARE_NORMAL){
			numOfBonus = 0;
		}else if(myRareLevel == ItemRes.RARE_FINE){
			numOfBonus = 1;
		}else if(myRareLevel == ItemRes.RARE_MASTER){
			numOfBonus = 2;
		}else if(myRareLevel == ItemRes.RARE_ARTISTIC){
			numOfBonus = 3;
		}else if(myRareLevel == ItemRes.RARE_PERFECT){
			MainCharStat.getInstance().prefectRare++;
			numOfBonus = 4;
		}
		}

	
   /*
   Item Experience
    */
	public virtual bool gainExp(int exp){
		if(ItemRes.getInstance().isDefaultItem(this)){
			return false;
		}
		
		int realExp = exp;

		// CHEAT!!!
		if(MainCharStat.getInstance().myCharName.CompareTo("DevTester")==0 && Game.getInstance().isCheat)
			realExp = exp*100;
		myFamiliarity += realExp;
		int expNeed = getExpNeed();
		// Familiarity is capped at the requirement; if levelUp refuses because the max level is
		// reached, familiarity stays full.
		if(myFamiliarity >= expNeed){
			myFamiliarity = expNeed;
			return levelUp();
			}
		return false;
		}

	public virtual bool levelUp(){
		if(myLevel >= myMaxLevel)
			return false;
		
		
		// CHEAT
		if(MainCharStat.getInstance().myCharName.Contains("QaTester_") && Game.getInstance().isCheat)
			return false;
		
		// Levels rise one at a time with familiarity reset to zero, so experience beyond one level
		// is lost.
		myLevel++;
		myFamiliarity = 0;
		levelUpValue();
		return true;
		}
	
	public virtual void setLevel(int level, bool isLevelUp){
		// Example: level 12 with max 10 is clamped to 10, then growth is replayed for levels 1 to
		// 10.
		myLevel = level;
		if(myLevel >= myMaxLevel){
			myLevel = myMaxLevel;
			}
		if(isLevelUp)
			myFamiliarity = 0;
		
		setBonusValueByLevel();
		}
	
	public virtual void resetBonus(){
		for(int i=0; i<myBonusValueList.Length; i++){
			myBonusValueList[i] = 0;
		}
	}
	public virtual void setBonus(int bonusID, int myValue){
			myBonusList[bonusID] = myValue;
	}
	
	public int getExpNeed(){
		otherSettingRes.OtherSetting_INFO os_Info = otherSettingRes.getInstance().getOtherSettingInfo(1);
		if(myCategory == (int)ItemRes.ITEM_HELM){
			// The requirement grows geometrically: a rate of 0.1 at level 3 gives 100 × 1.331,
			// which truncates to 133. Categories other than helm and armor use the weapon rate.
			return (int)(100 * Mathf.Pow(1+os_Info.myHelmLVExp, myLevel));
			}else if(myCategory == (int)ItemRes.ITEM_ARMOR){
			return (int)(100 * Mathf.Pow(1+os_Info.myArmorLVExp, myLevel));
			}
		return (int)(100 * Mathf.Pow(1+os_Info.myWeaponLVExp, myLevel));
		}
	
	public int getCost(){
		if(myCategory == ItemRes.ITEM_CONSUMABLE){
			return myCost;
			}
		
		// Example: cost 100, level 4, ItemCostByLv 0.05 and a full stack give 100 + 20 = 120. A
		// partial stack scales the surcharge down.
		return myCost +(int)((float)myCost*myLevel*GlobalRes.ItemCostByLv*myQuantity/myMaxQuantity);
		}

	public int getSellPrice(){
		return (int)(getCost()*GlobalRes.mySellRate);
		}
}
