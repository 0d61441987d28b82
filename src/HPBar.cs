/*
 * Places a health bar on a target, keeps it facing the main camera each frame, and shrinks the
 * inner bar to match a percentage. init must run first, because it stores the UI camera, the bar's
 * full Z scale and its base position that process and setHPBar rely on.
 */
using UnityEngine;

public class HPBar : MonoBehaviour 
{
	private float myMaxScaleY;
	
	public Transform myTargetTranform;

	public Vector3 myOffset;
	public Vector3 myOffsetHP;
	public GameObject Cam;
	public GameObject HpBar;
	public float myScaleZ;
	Vector3 hpBarPos;
	
	public Vector3 testing;
	
	public float b = 0.5f;
	
	private MeshRenderer[] myRender;
	
	public void init()
	{
		myRender = GetComponentsInChildren<MeshRenderer>();
		
		myMaxScaleY = this.transform.localScale.y;
		
		this.Cam = Game.getInstance().camUI[0];
		this.myScaleZ = HpBar.transform.localScale.z;
		this.hpBarPos = HpBar.transform.localPosition;
		
		myOffsetHP.y = 0.05f;
		
	}
	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void process()
	{
		if (Cam == null) {
			return;
		}

		// The bar does nothing unless both the main camera and the UI camera object are active.
		if (!MainCamera.getInstance().getCam().enabled) {
			return;
		}

		if (!Cam.activeSelf) {
			return;
		}
		
		
		Vector3 e = this.transform.eulerAngles;
		// The Z rotation is cleared before LookAt, which then uses the camera's right axis as the
		// up direction.
		e.z = 0;
		this.transform.eulerAngles = e;
		
		transform.LookAt(MainCamera.getInstance().gameObject.transform, MainCamera.getInstance().gameObject.transform.right);
	}
	
	public void attachTarget(GameObject parent, Vector3 offset)
	{
		// A missing parent destroys the bar itself instead of leaving it unattached.
		if (!parent) {
			Destroy(this.gameObject);
			return;
		}
		this.gameObject.transform.parent = parent.transform;

		myOffset = offset;
		
		transform.localPosition = Vector3.zero;
		
		transform.localPosition += offset;
		
	}
	
	public void faceCam ()
	{
		transform.LookAt(MainCamera.getInstance().gameObject.transform, MainCamera.getInstance().gameObject.transform.right);
	}
	
	public void setHPBar(float percentage)
	{
		// Values below 0 are clamped to 0, but values above 1 are not clamped.
		if (percentage < 0) {
			percentage = 0f;
		}
		
		HpBar.transform.localScale = new Vector3(HpBar.transform.localScale.x, 
		                                         HpBar.transform.localScale.y,
		                                         myScaleZ * percentage);
		
		// Shifts the bar left to keep one end in place. For example, at 0.5 with myScaleZ 0.2 the
		// offset is -(0.5)*0.2/2*10 = -0.5.
		myOffsetHP.x = -(1-percentage) * myScaleZ / 2 * 10;
		
		updatePos ();
	}
	
	
	public void updatePos()
	{
		HpBar.transform.localPosition = hpBarPos + myOffsetHP;
	}
	
	public void updateVisble(bool flag)
	{
		if (myRender.Length <= 0) {
			return;
		}
		
		
		foreach(MeshRenderer render in myRender)
		{
			render.enabled = flag;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		process ();
	}
}
