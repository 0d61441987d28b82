/*
 * Loads every asset from a set of Resources folders once, when the component wakes, and then
 * serves them by name. The singleton is set in Awake, so getInstance returns null until then.
 * GameObject and texture lookups need an exact name match, while material lookups match when the
 * requested string contains the material's name. Every lookup is a linear scan in load order and
 * returns the first match or null.
 */
using UnityEngine;

public class GeneralResourceManager : MonoBehaviour {

	private static GeneralResourceManager _instance;
	
	public static int RES_ID_E_BULL = 1;
	public static int RES_ID_EFFECT = 2;
	public static int RES_ID_BULLET = 0;
	
	Object [] myBulletList;
	Object [] myEnemyBulletList;
	Object [] myEffectList;
	Object [] myArmorList;
	Object [] myWeaponList;
	Object [] myBillBoardList;
	Object [] myItmIconTexList;
	Object [] mySceneObjList;
	Object [] myMaterialList;
	Object [] myMatArmorList;
	Object [] myTextItmBtnList;
	Object [] myDropItemList;
	
	/// <summary>
	/// init runs here, so the lists are filled as soon as this component wakes.
	/// </summary>
	void Awake(){

		_instance = this;
		init ();
	}
	
	public static GeneralResourceManager getInstance ()
	{

		return _instance;
	}
	
	/// <summary>
	/// The loads do not depend on each other. Calling init again reloads and replaces every array.
	/// </summary>
	public void init (){
		
		loadBulletRes();
		loadEBulletRes();
		loadEffectRes();
		loadArmorRes();
		loadWeaponRes();
		loadBillBoardRes();
		loadItmIconTexRes();
		loadSceneObjRes();
		loadMaterialRes();
		loadArmorMaterialRes();
		loadItmBtnRes();
		loadDropItemRes();
	}

	
	void loadArmorMaterialRes(){
		myMatArmorList = Resources.LoadAll("ArmorMaterials",typeof(Material));	
	}
	
	void loadMaterialRes(){
		myMaterialList = Resources.LoadAll("Materials",typeof(Material));
	}
	
	void loadSceneObjRes (){
		mySceneObjList = Resources.LoadAll("GameObject/Scene Object",typeof(GameObject));		
	}
	
	void loadItmIconTexRes (){
		myItmIconTexList = Resources.LoadAll("Texture/ItemIcon",typeof(Texture2D));
	}
	
	
	void loadBillBoardRes(){	
		myBillBoardList = Resources.LoadAll("GameObject/Billboard",typeof(GameObject));		
	}
	
	void loadWeaponRes (){
		myWeaponList = Resources.LoadAll("GameObject/Weapon",typeof(GameObject));
	}
	
	void loadDropItemRes () {
		myDropItemList = Resources.LoadAll("GameObject/DropItem",typeof(GameObject));
	}
	
	void loadArmorRes(){
		myArmorList = Resources.LoadAll("GameObject/Equipment",typeof(GameObject));	
	}
	
	void loadBulletRes (){
		myBulletList = Resources.LoadAll("GameObject/Bullet",typeof(GameObject));
	}
	
	void loadEBulletRes (){
		myEnemyBulletList = Resources.LoadAll("GameObject/EnemyEffect",typeof(GameObject));
	}
	
	void loadEffectRes () {
		myEffectList = Resources.LoadAll("GameObject/fx",typeof(GameObject));
	}
	
	void loadItmBtnRes () {
		myTextItmBtnList = Resources.LoadAll("Texture/Btn_Item",typeof(Texture2D));
	}
	
	/// <summary>
	/// Each element is cast to GameObject, which holds because every list passed here was loaded
	/// with typeof(GameObject).
	/// </summary>
	GameObject getGameObject(Object [] list, string effectName){
		foreach (GameObject obj in list){
			if (obj.name.CompareTo(effectName) == 0){
				return obj;
			}
		}
		return null;
	}
	

	
	public Texture2D getItmIconTex (string effectName) {
		foreach (Texture2D tex in myItmIconTexList){
			if (tex.name.CompareTo (effectName) == 0) {
				return tex;
			}
		}
		return null;
	}
	
	public Material getMaterial (string effectName) {
		foreach (Material mat in  myMaterialList){
			// The match is by containment, not equality. "Iron_Helmet" matches a material named
			// "Iron", and if "Helmet" loads first, that one is returned instead.
			if (effectName.Contains(mat.name)){
				return mat;
			}
		}
		return null;
	}
	
	public Material getArmorMaterial (string effectName) {
		foreach (Material mat in myMatArmorList){
			if (effectName.Contains(mat.name))
			{
				return mat;
			}
		}
		return null;
	}
	
	public GameObject getSceneObjObject (string effectName){
		return getGameObject (mySceneObjList, effectName);
	}
	
	public GameObject getBillBoardObject (string effectName){
		return getGameObject (myBillBoardList, effectName);
	}
	
	public GameObject getWeaponObject (string effectName){
		return getGameObject (myWeaponList, effectName);
	}
	
	public GameObject getArmorObject (string effectName){
		return getGameObject (myArmorList, effectName);
	}

	public GameObject getBulletObject (string effectName){
		return getGameObject (myBulletList, effectName);
	}
	
	public GameObject getEBulletObject (string effectName){
		return getGameObject (myEnemyBulletList, effectName);
	}
	
	public GameObject getEffectObject (string effectName){
		return getGameObject (myEffectList, effectName);
	}
	
	public GameObject getDropItemObject (string effectName) {
		return getGameObject(myDropItemList, effectName);
	}

	public Texture2D getItmBtnTex (string effectName) {
		foreach (Texture2D tex in myTextItmBtnList){
			if (tex.name.CompareTo (effectName) == 0) {
				return tex;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the loaded array itself, so changes made by callers are seen by later lookups.
	/// </summary>
	public Object [] getBillList () {
		return myBillBoardList;
	}
	
	public Object [] getDropItemList () {
		return myDropItemList;
	}
}
