/*
 * Holds one weapon item's damage ranges, reach, tier, model name and an energy gauge for ranged
 * use. It is created with full energy and a quantity of one. loadModel builds its scene model from
 * a tier-chosen container and passes it to setMaterial, which picks out the colourable materials.
 * Rarity rebuilds the damage bounds from base values, level scales them again when read, and
 * MyENUpdate refills energy and ends overheating.
 */
using System;
using UnityEngine;


public class Weapon : Item
{

    public int myKBPwr;
    public int myStatEffID;
    public int myStatChance;

    public float mySpeed;
    public float myMinRange;
    public float myMaxRange;
    public float BulletRange;

    public string modelName;

    public float myENCon;
    public string myBulletName;

    public int myMinDmg;
    public int myMaxDmg;
    public int myBMinDmg;
    public int myBMaxDmg;


    public float myGunEN;
    public bool isGunOverHeat;

    public int myteir;

    public int[] effID = new int[3];

    float myMaxGunEN = 100;

    public float[] MyENreg = new float[2];


    public Weapon(string Id, int category, int type, string mdlName, int teir)
    {
        itemID = Id;
        myCategory = category;
        myType = type;
        modelName = mdlName;
        myForm = 0;
        myMaxQuantity = myQuantity = 1;
        myGunEN = myMaxGunEN;

        myteir = teir;
    }

    public override void loadModel()
    {

        // A model that is already built is kept, so repeated calls make no copies.
        if (myModel != null)
        {
            return;
        }
        GameObject Ngo;

        // Tier 1 reads from one container and every other tier from the second; the model is that
        // container's child named modelName.
        if (myteir == 1)
        {
            Ngo = GeneralResourceManager.getInstance().getWeaponObject("pc-weapons02");
        }
        else
        {
            Ngo = GeneralResourceManager.getInstance().getWeaponObject("pc-weapons03");
        }

        Transform itemName = Ngo.transform.Find(modelName);
        if (itemName != null && itemName.gameObject != null)
        {
            myModel = UnityEngine.Object.Instantiate(itemName.gameObject, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            Material[] newmat = new Material[myModel.renderer.materials.Length];
            for (int i = 0; i < myModel.renderer.materials.Length; i++)
            {
                string matName = myModel.renderer.materials[i].name;
                newmat[i] = GeneralResourceManager.getInstance().getMaterial(matName);
            }
        }
        else
        {//it shouldn't get any NULL weapon model
            Debug.Log("get Wrong weapon Model NULL returned");

        }

        // Runs even when no model was found, in which case setMaterial returns at once because
        // myModel is null.
        setMaterial();

        if (myCategory == ItemRes.ITEM_MELEE)
        {
        }
        else if (myCategory == ItemRes.ITEM_RANGE)
        {
        }

        base.loadModel();

        // Default items still load their model but start hidden.
        if (ItemRes.getInstance().isDefaultItem(this))
        {
            setRender(false);
        }

    }

    public override void setMaterial()
    {
        if (myModel == null)
        {
            return;
        }
        if (materialName == null)
        {
            return;
        }
        if (myCategory <= ItemRes.ITEM_RANGE)
        {
            if (myModel.renderer == null)
            {
                return;
            }
        }
        Renderer[] renders = myModel.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renders)
        {
            foreach (Material m in r.materials)
            {
                for (int i = 0; i < 3; i++)
                {
                    string mstr = materialName + matType[i];
                    // Unity names materials copied through renderer.materials with an "
                    // (Instance)" suffix, so the match adds it; a hit stores the material in slot
                    // i and applies color[i].
                    if (m.name.CompareTo(mstr + " (Instance)") == 0)
                    {
                        myColorMaterial[i] = m;
                        setColor(i, color[i]);
                    }
                }
            }
        }
    }

    public override bool levelUp()
    {
        bool con = base.levelUp();
        if (con == true)
        {

        }
        return con;
    }

    public int getMinDamage()
    {
        // Each level adds 10% to the rarity-scaled value, truncated: min 20 at level 5 gives 20 *
        // 1.5 = 30.
        return (int)(myMinDmg * (1f + (((float)myLevel) / 10f)));
    }

    public int getMaxDamage()
    {
        return (int)(myMaxDmg * (1f + (((float)myLevel) / 10f)));
    }

    public override GameObject getModel()
    {
        return myModel;
    }

    public virtual int getWeaponDmg()
    {
        // Random.Next excludes its upper bound, hence the + 1: both min and max can be rolled.
        float dmg = GlobalRes.m_rand.Next(getMinDamage(), getMaxDamage() + 1);
        return ((int)(dmg));
    }

    public override void randomRareLevel()
    {
        base.randomRareLevel();
        myRarebonus = 1 + ItemRes.getInstance().getConditionBouns(myRareLevel);
        // Bounds are rebuilt from the base values, so repeated rolls do not compound: base 10 to
        // 20 with a bonus of 1.25 gives 12 to 25.
        myMinDmg = (int)(myBMinDmg * myRarebonus);
        myRarebonus = 1 + ItemRes.getInstance().getConditionBouns(myRareLevel);
        myMaxDmg = (int)(myBMaxDmg * myRarebonus);

    }

    public int getAverageDamage()
    {
        // Uses the unleveled bounds and truncates: 20 and 31 give 25.
        int dmg = (int)(((float)myMinDmg + (float)myMaxDmg) / 2f);
        return dmg;
    }

    public void MyENUpdate(bool flag)
    {
        if (myCategory == ItemRes.ITEM_MELEE)
        {
            return;
        }

        // Energy refills only below the cap of 100; melee weapons skipped the gauge above.
        if (myGunEN < myMaxGunEN)
        {
            if (isGunOverHeat)
            {
                myGunEN += Time.deltaTime * MyENreg[0];//get Hot
            }
            else if (flag)
            {
                // With flag set the rate is the mean of three terms, e.g. MyENreg 6 and 10 with
                // SkillEN 5 gives (10 + 5 + 6) / 3 = 7 per second.
                myGunEN += Time.deltaTime * ((MyENreg[1] + MainChar.getInstance().myCharStat.SkillEN + MyENreg[0]) / 3);//EN +hot
            }
            else
            {
                myGunEN += Time.deltaTime * (MyENreg[1] + MainChar.getInstance().myCharStat.SkillEN);//EN
            }
            // Overheating ends only when the gauge refills to the cap, which also plays a sound at
            // the character.
            if (myGunEN > myMaxGunEN)
            {
                myGunEN = myMaxGunEN;
                if (isGunOverHeat)
                {
                    isGunOverHeat = false;
                    SoundManager.getInstance().PlaySoundEffect("UI_12", MainChar.getInstance().gameObject.transform.position);

                }
            }
        }
    }



    void OnDestroy()
    {
    }

    public override void setRareBonus()
    {
        // A bonus of 1 or less leaves damage unchanged and skips the base call.
        if (myRarebonus <= 1)
        {
            return;
        }

        base.setRareBonus();
        myMinDmg = (int)(myBMinDmg * myRarebonus);
        myMaxDmg = (int)(myBMaxDmg * myRarebonus);
    }

};
