/*
 * Draws a fixed minimap panel in the upper-right corner from stage 9 onward; its middle layer is
 * one of 43 preloaded mark textures, chosen by the stage-9 manager's myMark value. Setup is driven
 * from FixedUpdate. It polls for the Stage09Manager object, and only on a later tick after finding
 * it does it run init, which computes the scaled rects, loads the mark textures and shows the
 * menu. OnGUI draws nothing until that has happened and the game also reports stage 9 or higher
 * with its stage-9 flag set.
 */
using UnityEngine;
public class UIStage9MiniMap : UIMenu
{
    private Rect myRect_MapBG;
    private Rect myRect_MapBG_S;
    private Rect myRect_MapBG_Mark;
    public float x;
    public float y;
    public float h;
    public float w;
    private Rect myRect_MapFrame_R;
    public Texture2D myTex_MapFrame_R;
    private Rect myRect_MapFrame_L;
    public Texture2D myTex_MapFrame_L;
    public Texture2D myTex_MapBG_S;
    public Texture2D myTex_MapGrid;
    private Rect myRect_Map;
    public Texture2D myTex_Fr_Close;
    private Rect myRect_Fr_Close;
    private float MapZoom_Y = 0f;
    private Rect myRect_MapZoom;
    public Texture2D myTex_MapZoomInBtn;
    public Texture2D myTex_MapZoomOutBtn;
    /// <summary>
    /// Indexed directly by Stage09manager.myMark in OnGUI, so that value has to stay within 0 to
    /// 42.
    /// </summary>
    private Texture2D[] myTex_Mark = new Texture2D[43];	
    private GameObject myStage9ManagerObj;
    private bool myInitFlag = false;
    
    private bool isZoomOn = true;
    
    public override void init()
    {
        initpos();
        show();
    }
    private void initpos()
    {
        myRect_MapBG = GlobalRes.scaleByPhone(new Rect(-8f,79.3f,600f,600f), TextAnchor.UpperRight);
 		myRect_MapBG_S = GlobalRes.scaleByPhone(new Rect(0f,0f,500f,500f));
        myRect_MapBG_Mark = GlobalRes.scaleByPhone(new Rect(34.98f,32.8f,436.5f,450.3f));
        myRect_MapFrame_R = GlobalRes.scaleByPhone(new Rect(241.9f,-3.21f,272.3f,149.8f));
        myRect_MapFrame_L = GlobalRes.scaleByPhone(new Rect(-6.2f,339.5f,101.4f,189.7f));
        myRect_MapZoom = GlobalRes.scaleByPhone(new Rect(407.1f,409.2f,120f,120f));	
        
        // File names are always two digits: i = 7 loads ".../07" and i = 12 loads ".../12".
        for (int i = 0;i < 43;i++){
        	if (i < 10){
        		myTex_Mark[i] = (Texture2D)Resources.Load ("Texture/map/map3-3/3-3scoreboard/0"+i);
        	} else {
				myTex_Mark[i] = (Texture2D)Resources.Load ("Texture/map/map3-3/3-3scoreboard/"+i);        		
        	}
        }
    }
    public void onZoomMApEvent()
    {
    }
    
    private void playAnimForZoomMap(bool NeedZoomIn)
    {
    }
    public bool isClickZoomButton(Vector2 pos)
	{
		// The zoom rect is given relative to the map background, like every rect drawn inside that
		// group, so the touch is tested against the rect getGroupRect builds from the two.
		return UIInterface.getInstance().isWithinRect(UIInterface.getInstance().getGroupRect(myRect_MapBG,myRect_MapZoom),pos);
	}
    
    private void OnGUI(){
    	if (myInitFlag == false){ return; }
    	if (Game.getInstance().myGameStage < 9) { return;}
 		if (Game.getInstance().Stage09ManagerFlag == false) { return;}

    	//Draw
        GUI.BeginGroup(myRect_MapBG);//內部以原本的座標為準
            
        	//地图板+边框
        		GUI.DrawTexture(myRect_MapBG_S, myTex_MapBG_S);
        	//地图碎片
        	GUI.DrawTexture(myRect_MapBG_Mark, myTex_Mark[Stage09manager.getInstance().myMark]);
        	
        	//地图板+框
       		GUI.DrawTexture(myRect_MapFrame_R, myTex_MapFrame_R);
       		// The two frame pieces are drawn last so they overlap the background and the mark
       		// beneath them.
       		GUI.DrawTexture(myRect_MapFrame_L, myTex_MapFrame_L);
        GUI.EndGroup();
    }
    private void FixedUpdate() 
	{
		if (myInitFlag == false) {
			if (myStage9ManagerObj == null)
			{
				// The lookup is retried on every fixed tick until the manager exists. Once it is
				// found, init runs on the following tick and the flag stops any further polling.
				myStage9ManagerObj = GameObject.Find("Stage09Manager");
			} else {
				init();
				myInitFlag = true;
			}
		} 
	}
    
}
