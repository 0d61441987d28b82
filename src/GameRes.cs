/*
 * Maps equipment slot names to the bone names of the character rig, so that equipment can be
 * attached to the matching bone. Lookup is a linear scan of a fixed static table; Start and Update
 * do nothing.
 */
using UnityEngine;

public class GameRes : MonoBehaviour {
	
	
	
	public class EQUIPMENT_BONE_MAPPING_INFO {
		public string myEquipmentName;
		public string myBoneName;
		
		public EQUIPMENT_BONE_MAPPING_INFO (string equipName, string boneName) {
			myEquipmentName = equipName;
			myBoneName = boneName;
		}
	}
	
	/// <summary>
	/// The lookup loop uses this count instead of the array length. A smaller value skips trailing
	/// entries, and a larger one indexes past the end.
	/// </summary>
	public static int EQUIPMENT_BONE_MAPPING_COUNT = 19;
	
	public static EQUIPMENT_BONE_MAPPING_INFO[] EQUIPMENT_BONE_MAPPING_RES = new EQUIPMENT_BONE_MAPPING_INFO[]
	{
		  new EQUIPMENT_BONE_MAPPING_INFO("L-Clavicle","Bip001 L Clavicle") , //0
		  new EQUIPMENT_BONE_MAPPING_INFO("R-Clavicle","Bip001 R Clavicle"), //1
		  new EQUIPMENT_BONE_MAPPING_INFO("L-Forearm","Bip001 L Forearm"), //2
		  new EQUIPMENT_BONE_MAPPING_INFO("R-Forearm","Bip001 R Forearm"), //3
		  new EQUIPMENT_BONE_MAPPING_INFO("L-Foot","Bip001 L Foot"), //4
		  new EQUIPMENT_BONE_MAPPING_INFO("R-Foot","Bip001 R Foot"), //5
		  new EQUIPMENT_BONE_MAPPING_INFO("L-Thigh","Bip001 L Thigh"), //6
		  new EQUIPMENT_BONE_MAPPING_INFO("R-Thigh","Bip001 R Thigh"), //7
		  new EQUIPMENT_BONE_MAPPING_INFO("L-Hand","Bip001 L Hand"), //8
		  new EQUIPMENT_BONE_MAPPING_INFO("R-Hand","Bip001 R Hand"), //9
		  new EQUIPMENT_BONE_MAPPING_INFO("L-Calf","Bip001 L Calf"), //10
		  new EQUIPMENT_BONE_MAPPING_INFO("R-Calf","Bip001 R Calf"), //11
		  new EQUIPMENT_BONE_MAPPING_INFO("Spine","Bip001 Spine"), //12
		  new EQUIPMENT_BONE_MAPPING_INFO("Spine1","Bip001 Spine1"), //13
		  new EQUIPMENT_BONE_MAPPING_INFO("L-UpperArm","Bip001 L UpperArm"), //14
		  new EQUIPMENT_BONE_MAPPING_INFO("R-UpperArm","Bip001 R UpperArm"), //15
		  new EQUIPMENT_BONE_MAPPING_INFO("Pelvis","Bip001 Pelvis"), //16
		  new EQUIPMENT_BONE_MAPPING_INFO("R-Toe","Bip001 R Toe0"), //17
		  new EQUIPMENT_BONE_MAPPING_INFO("L-Toe","Bip001 L Toe0") //18
	};
		
	/// <summary>
	/// Returns the first entry whose equipment name compares equal, for example "R-Toe" gives
	/// "Bip001 R Toe0". Returns null when no entry matches.
	/// </summary>
	public static EQUIPMENT_BONE_MAPPING_INFO getEquipmentBoneMapping (string equipName){
		for (int i = 0 ; i < EQUIPMENT_BONE_MAPPING_COUNT ; i++) {
			if (EQUIPMENT_BONE_MAPPING_RES[i].myEquipmentName.CompareTo(equipName) == 0) {
				return EQUIPMENT_BONE_MAPPING_RES[i];
			}
		}
		return null;
	}
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
