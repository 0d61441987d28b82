/*
 * Loading-screen menu that follows an asynchronous scene load: setAsyn stores the operation and
 * freezes the game, then Update polls it each frame until it is done, resumes the game, hides the
 * menu and records the loaded scene ID as current.
 */
using UnityEngine;

public class UILoading : UIMenu
{
	public Texture2D myTex_BackScreen;
	private Texture2D myTex_Loadingtxt;
	public Texture2D[] myTex_Load=new Texture2D[4];
	public float myPercentage;
	public int myTargerPercentage;
	
	Rect myRect_Bg;
	Rect myRect_loadtxt;
	
	private float[] loadRotate = new float[4];

	public float x;
    public float y;
	public float w;
	public float h;
	
	private Rect myRect_Load;
	private Vector2 pivot;
	
	private static float LOAD_SPEED=33f;
	
	// Use this for initialization
	void Start () {
		Resources.UnloadUnusedAssets();
		initpos();
	}
	
	//同步状态
	public void setAsyn(AsyncOperation asyn)
	{
		myAsyn=asyn;
		myIsAsynSet=true;
		// The game stays frozen until Update sees isDone and resumes it.
		Game.getInstance().freezeGame();
	}
	
	public override void init()
	{
		enabled = false;
		initpos();
	}
	//重置
	public void reset()
	{	
		myTargerPercentage=0;
		myPercentage=0.0f;
		Resources.UnloadUnusedAssets();
	}
	//设置期望加载完成度
	public void setTargetPercentage(int per)
	{
		
		myTargerPercentage=per;
		
	}
	
	void initpos()
	{
		myRect_Bg=new Rect(0,0,Screen.width,Screen.height);
		
		for(int i=0;i<loadRotate.Length;i++)
		{
			loadRotate[i]=0;
		}
		// Needs myTex_Load[0] assigned before init or Start; the rect is a quarter of that
		// texture's size, anchored lower right.
		myRect_Load=GlobalRes.scaleByPhoneiPad2(new Rect(50,40, myTex_Load[0].width/4,myTex_Load[0].height/4),TextAnchor.LowerRight);
		pivot=new Vector2(myRect_Load.x+myRect_Load.width/2 +0.32f,myRect_Load.y+myRect_Load.height/2-0.1f);
	}
	
	bool myIsAsynSet=false;
	AsyncOperation myAsyn;
	
	// Update is called once per frame
	void Update () {
	
		if(myIsAsynSet)
		{
			if(myAsyn.isDone)
			{
				int id=UIInterface.getInstance().getLoadedSceneID();
				
				Game.getInstance().reumeGame();
				// Clearing the flag stops later frames from resuming and hiding again.
				myIsAsynSet=false;
				hide();
				Game.getInstance().myCurrentSceneID=id;
			}	
		}
		
	}
	
	
	public int _x;
	public int _y;
	
	void OnGUI () {
		
	}
	
	
	public override void show ()
	{
		base.show ();
	}
	
	public override void hide ()
	{
		base.hide ();
	}
}
