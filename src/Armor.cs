/*
 * Armor item with two resistances: index 0 is physical and 1 is magical, as getPResist and
 * getMResist read them. The resistances grow on level-up and are rescaled by the rarity bonus. The
 * model is instantiated once, and its materials are swapped by name through
 * GeneralResourceManager. setGrwothValue must run after the basic resist and growth arrays are
 * filled, because levelUp only adds the values that it precomputes.
 */
using UnityEngine;
public class Armor : Item
{
    public string modelName;
    public float[] myResist = new float[2];
    public float[] myBasicResist = new float[2];
    public float[] myPGrowth = new float[2];
    public float[] myMGrowth = new float[2];
    protected float[] myLevel5GrowthRate = new float[2];
    protected float[] myValueUp = new float[2];

    //--------------------------------------------------------------------------------------
    public Armor(string Id, int category, int type, string mdlName)
    {
        itemID = Id;
        myCategory = category;
        myType = type;
        
		// Body armor takes a model prefix from the main character's class: CLASS_PIONEER_ID gets
		// "pcm-" and every other class gets "pcf-". Other categories use the model name as given.
		if (myCategory == ItemRes.ITEM_ARMOR) {
			string avatar = "pcf-";
			if(MainCharStat.getInstance().myClassID == GlobalRes.CLASS_PIONEER_ID){
				avatar = "pcm-";
			}	
			modelName = avatar + mdlName; 
		}else{
	        modelName = mdlName;
		}
        myMaxQuantity = myQuantity = 1;

        for (int i = 0; i < 2; i++)
        {
            // Both resistances start at zero until the item data fills the basic values.
            myBasicResist[i] = myResist[i] = 0;
        }
    } //--------------------------------------------------------------------------------------
    public void setGrwothValue()
    {
        // Precomputes the per-level gain as basic resist times growth[0] and keeps growth[1] as
        // the five-level bonus rate. For example, basic physical 10 with myPGrowth[0] of 0.1 gives
        // 1 per level.
        myValueUp[1] = myBasicResist[1] * myMGrowth[0];
        myValueUp[0] = myBasicResist[0] * myPGrowth[0];

        myLevel5GrowthRate[1] = myMGrowth[1];
        myLevel5GrowthRate[0] = myPGrowth[1];
    } //--------------------------------------------------------------------------------------
    public override void loadModel()
    {
        // A later call keeps the existing instance, so material changes made after the first load
        // stay in place.
        if (myModel != null)
        {
            return;
        }
        GameObject a = GeneralResourceManager.getInstance().getArmorObject(modelName);
        myModel = (GameObject)GameObject.Instantiate(a, new Vector3(0,0,0), Quaternion.identity);

        // Each direct child's materials are replaced by the armor material registered under the
        // same name, which depends on the instantiated materials keeping their source names.
        // Children without a renderer are skipped.
        foreach (Transform child in myModel.transform) {
            if (child.renderer == null) {
                continue;
            }
            Material[] newMaterial = new Material[child.renderer.materials.Length];
            for (int i = 0; i < child.renderer.materials.Length; i++) {
                string matname = child.renderer.materials [i].name;
                newMaterial [i] = GeneralResourceManager.getInstance ().getArmorMaterial (matname);
            }
            child.renderer.materials = newMaterial;
        }
		
        // Helms and body armor take different colouring paths, and this runs after the material
        // swap so the tint is applied to the replaced materials.
        if (myCategory == ItemRes.ITEM_HELM)
        {
            setMaterial();
        } else if (myCategory == ItemRes.ITEM_ARMOR)
        {
            setMaterialforArmor();
        }
        
        base.loadModel();
    }

    //--------------------------------------------------------------------------------------
    public override bool levelUp()
    {
        bool u = base.levelUp();
        if (u)
        {
            for (int i = 0; i < 2; i++)
            {
                myResist[i] += myValueUp[i];
                // On every fifth level a random extra is added on top of the flat gain. A roll of
                // 40 with rate 5 adds 40 * 5 / 100 = 2.
                if (myLevel%5==0)
                {
                    float rate = GlobalRes.m_rand.Next(0, 100);
                    rate = rate * myLevel5GrowthRate[i] / 100;
                    myResist[i] += rate;
                }
            }
        }
        return u; 
    }
    
    //--------------------------------------------------------------------------------------
    public float getPResist()
    {
        return myResist[0];
    }

    //--------------------------------------------------------------------------------------
    public float getMResist()
    {
        return myResist[1];
    }

    //--------------------------------------------------------------------------------------
    public void setMaterialforArmor()
    {
        if (myModel == null)
            return;
        if (materialName == null)
            return;
        // For categories at or below ITEM_RANGE, a model with no root renderer also stops here.
        if (myCategory <= ItemRes.ITEM_RANGE && myModel.renderer == null)
            return;

        for (int i = 0; i < 2; i++)
        {
            // Each of the two slots loads materialName plus matType[i] and is then tinted with
            // color[i].
            string tempMat = materialName+matType[i];

			myColorMaterial[i] = GeneralResourceManager.getInstance().getArmorMaterial(tempMat);

            setColor(i, color[i]);
        }
    }

    //--------------------------------------------------------------------------------------
    public override GameObject getModel()
    {
        return myModel;
    }

	public override void randomRareLevel() {
		base.randomRareLevel();
		for (int i=0; i<2; i++) {
			// The resist is rebuilt from the basic value rather than compounded. A condition bonus
			// of 0.2 on basic 10 gives 1.2 * 10 = 12.
			myRarebonus = 1+ItemRes.getInstance ().getConditionBouns (myRareLevel);
			myResist[i] = myBasicResist[i]*myRarebonus;
		}
	}

	public override void setRareBonus() {
		// A bonus of 1 or less leaves the resist and the base rarity state as they are.
		if (myRarebonus<=1) {
			return;
		}
		base.setRareBonus();
		for (int i=0; i<2; i++) {
			myResist[i] = myBasicResist[i]*myRarebonus;
		}
	}
}
