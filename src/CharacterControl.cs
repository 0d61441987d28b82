/*
 * Turns multi-touch input into player actions each frame. processControlMainChar reads
 * Input.touches and gives fingers roles: movement stick, ranged fire button or skill-5 target
 * placement. Each role is tracked by fingerId until that finger lifts. Movement and aim come from
 * the finger's offset to a stick centre and are applied through myControlChar. Skill-5 targets sit
 * in a ten-slot ring, are spawned through EffectManager and get their damage through CannonTarget.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CharacterControl 
{
	public static CharacterControl _instance;
	
	public MainChar myControlChar;
	
	/// <summary>
	/// -1 means no finger holds the joystick or the range button; a finger is set on Began and
	/// cleared on Ended/Canceled or by a reset.
	/// </summary>
	private int myJoyStickFingerID = -1;
	private int myRangeFingerID = -1;
	
	private bool isClicking = false;
	
	/// <summary>
	/// Offsets are in GUI coordinates, with y counted from the top; myControlOffset is where the
	/// stick finger first landed relative to the centre of JOYSTICK_POS.
	/// </summary>
	public UnityEngine.Vector2 myControlOffset;
	public UnityEngine.Vector2 myControlStickOffset;
	public UnityEngine.Vector2 myButton1Offset;
	public UnityEngine.Vector2 myButton1StickOffset;
	
	private float saveRot = 0;
	
	private bool isGunAttack;
	
	private Vector2 attackControlPoint = Vector2.zero;
	private bool shootTouchOk = false;
	
	private float moveSpeed;
	
	/// <summary>
	/// Set by resetControl, so a dead or reviving character clears the fingers only once; it is
	/// cleared on the next frame where the character is neither dead nor reviving.
	/// </summary>
	private bool isOutControl = false;
	
	private UIMainGame myUIMainGame ;
	private int mySkill5Point = -1;
	
	private bool myIsEnableSkill5 = false;
	
	protected Texture2D myTex;
	
	private Vector2 myTouchPoint = Vector2.zero;
	
	bool isSkill5Set = false;
	
	/// <summary>
	/// Ring of ten target slots; curSkill5Index picks the slot the next placement fills and wraps
	/// from 9 to 0.
	/// </summary>
	protected GameObject[] mySkill5EffectObj = new GameObject[10];
	private int curSkill5Index = 0;
	
	private static int UI_QUEST = 2;
	
	public static CharacterControl getInstance()
	{
		return _instance;
	}
	
	public void init()
	{
		_instance = this;
		
		myTex = UIInterface.getInstance().imageTestControl;
	}
	
	public void drawTest()
	{
	} 
	
	public void processControlMainChar()
	{
		if(MainChar.getInstance()==null)
			return;
		
		// Dying or jump-firing while placement is enabled cancels every target and skips input for
		// this frame.
		if(myControlChar.Status == GlobalRes.E_DIE || myControlChar.Status == GlobalRes.CHAR_JUMP_FIRE)
		{
			if(isSkill5Set)
			{
				cancelSkill5();
				return ;
			}
		}
		
		if(Game.getInstance().myGameStatus!=Game.STATUS_NORMAL)
			return ;
		
		// resetControl is guarded by isOutControl, so the fingers are cleared once per death or
		// revive.
		if(myControlChar.Status==GlobalRes.E_DIE||myControlChar.Status == GlobalRes.CHAR_REVIVE)
		{
			resetControl();
		}
		else
		if(isOutControl)isOutControl = false;
		
		UnityEngine.Rect myRect = GlobalRes.JOYSTICK_POS;
		UnityEngine.Rect myRect1 = GlobalRes.BUTTON1_POS;
	
		if(Game.getInstance().myIsShowingTutotrial)
		{
			return;
		}
		
		if(Game.getInstance().UICPoint.isShowing())
		{
			return ;
		}
			
		foreach (Touch tt in Input.touches) 
		{
			if(tt.phase == TouchPhase.Began )
			{
				
				myTouchPoint = tt.position;
				
				// In skill-5 mode the first new finger becomes the placement finger and gets no
				// other handling.
				if(MainChar.getInstance().Status == GlobalRes.E_USE_SKILL5 && mySkill5Point ==-1)
				{
					skill5TouchBeganEvent(tt.position);
					mySkill5Point = tt.fingerId;
					continue;
				}
				
				if(isWithinRect(myRect, tt.position)&&myJoyStickFingerID==-1)
				{
					myJoyStickFingerID = tt.fingerId;	
					// Records where the finger landed inside the stick rect, so the stick's centre
					// moves to that point while the finger is held.
					myControlOffset = new UnityEngine.Vector2(tt.position.x-myRect.center.x, Screen.height-tt.position.y-myRect.center.y);
					myTex = UIInterface.getInstance().myTex_blackScreen;	
				}
				
				bool isDoSkill = false;
				
				// Only the first of the three skill buttons under the touch fires; a second hit
				// breaks the loop.
				for(int i=0;i<3;i++)
				{
					if(Game.getInstance().isTouchSkill(tt.position, i))
					{
						if(isDoSkill==true)
							break;
						Game.getInstance().touchSkillEvent(i);
						isDoSkill= true;
					}	
					
				}
				
				if(Game.getInstance().isTouchItem(tt.position)&&isDoSkill==false)
				{
					Game.getInstance().touchItemEvent();
					
					isDoSkill = true;
				}
				
				// Button 1 counts only when no skill or item used the touch. A melee weapon
				// attacks at once; a ranged weapon claims the finger for held fire.
				if(isWithinRect(myRect1, tt.position)&&isDoSkill==false)
				{	
			                if(myControlChar.canAttack() == true)
				       {
						if(myControlChar.myWeapon.myCategory==ItemRes.ITEM_MELEE)
						{
						         myControlChar.stopRun();
						         myControlChar.attack();
						}
				        		else
				        		if(myRangeFingerID==-1)
							{
								myRangeFingerID = tt.fingerId;
							}
					}
					
					isClicking = true;
				}
				else
				{
					isClicking = false;
				}
				
				// Quest, purchase and weapon-change buttons react only when the touch missed
				// button 1; the menu and map zoom checks below run for every new touch.
				if(isClicking==false )
				{
					if(Game.getInstance().isTouchQuest(tt.position))
					{
						Game.getInstance().switchCameraEvent(1);
						Game.getInstance().myCharMenu.changeToMenu(UI_QUEST);
						
						SoundManager.getInstance().PlaySoundEffect("UI_16",MainChar.getInstance().gameObject.transform.position);
					}
					
					if(Game.getInstance().isTouchIPA(tt.position))
					{
						Game.getInstance().isOpenIAP = true;
							Game.getInstance().myUIAppPurchaseInGame.showMyDialog();
						SoundManager.getInstance().PlaySoundEffect("UI_07",MainChar.getInstance().gameObject.transform.position);
					}
					
					if(Game.getInstance().isTouchChange(tt.position))
					{
						MainChar.getInstance().changeWeapon();
						resetRangeButton();
					}
				
				}
				
				if(Game.getInstance().isTouchMenu(tt.position))
				{
					Game.getInstance().switchCameraEvent(1);
					
					SoundManager.getInstance().PlaySoundEffect("UI_07",MainChar.getInstance().gameObject.transform.position);
				}	
				
				
				if(Game.getInstance().isTouchMapZoom(tt.position))
				{
					Game.getInstance().touchMapZoomEvent();
					
					SoundManager.getInstance().PlaySoundEffect("UI_07",MainChar.getInstance().gameObject.transform.position);
				}	
				
				
				
				if(Game.getInstance().isTouchMapStage9Zoom(tt.position))
				{
					Game.getInstance().touchMapStage9ZoomEvent();
					
					SoundManager.getInstance().PlaySoundEffect("UI_07",MainChar.getInstance().gameObject.transform.position);
				}	
					
			}
			
			if(tt.phase == TouchPhase.Ended || tt.phase == TouchPhase.Canceled )
			{
				// When the placement finger lifts, its target fires and the stick and button
				// checks are skipped for that touch.
				if(MainChar.getInstance().Status == GlobalRes.E_USE_SKILL5&&mySkill5Point==tt.fingerId)
				{
					skill5TouchEnd(tt.position);
					mySkill5Point = -1;
					continue;
				}
				
				if(tt.fingerId==myJoyStickFingerID)
				{
					resetJoyStickButton();
					myTex = UIInterface.getInstance().imageTestControl;	
				}
				
				if(tt.fingerId==myRangeFingerID)
				{
					resetRangeButton();
				}
			}
			
			// Aims while the fire finger is held with a ranged weapon, unequip is off and the
			// character is in no action area.
			if(tt.phase == TouchPhase.Moved && tt.fingerId==myRangeFingerID 
				&& myControlChar.myWeapon.myCategory==ItemRes.ITEM_RANGE
				&& !MainCharStat.getInstance().getIsUnequip()
				&& myControlChar.inActionArea == GlobalRes.AREA_NONE)
			{
				myRect1.x += myButton1Offset.x;
				myRect1.y += myButton1Offset.y;
				
				// Growing the rect by two widths on each side makes it five times as wide with the
				// same centre: a 100-wide rect at x 0 becomes x -200, width 500, centre still 50.
				myRect1.x -= myRect1.width * 2;
				myRect1.y -= myRect1.height * 2;
				
				myRect1.width += myRect1.width * 4;
				myRect1.height += myRect1.height * 4;
				
				myButton1StickOffset = new UnityEngine.Vector2(tt.position.x-myRect1.center.x, Screen.height-tt.position.y-myRect1.center.y);
				
				// Negating GUI y gives screen-up, so this is the usual math angle of the finger
				// from the centre; subtracting 0.75π turns it by -135 degrees, the same turn the
				// joystick uses.
				float aimAngle = Mathf.Atan2(-(Screen.height-tt.position.y-myRect1.center.y), tt.position.x-myRect1.center.x);
				
				aimAngle -= Mathf.PI*0.75F;
				
				float aimX = GlobalRes.MOVE_FORCE * Time.deltaTime * Mathf.Cos(aimAngle);
				float aimY = GlobalRes.MOVE_FORCE * Time.deltaTime * Mathf.Sin(aimAngle);
				
				saveRot = myControlChar.boundRotation(Mathf.PI*0.5F + Mathf.Atan2 (aimX, aimY));
				myControlChar.mySavedRotation = saveRot;
				
				isGunAttack = true;
			}
			
			if(tt.phase == TouchPhase.Stationary || tt.phase == TouchPhase.Moved)
			{
				
				if(MainChar.getInstance().Status == GlobalRes.E_USE_SKILL5&&isSkill5Set)
				{
					if(tt.fingerId==mySkill5Point)
						skill5TouchMoving(tt.position);
					
					continue;
				}
				
				if(tt.fingerId==myRangeFingerID&&myControlChar.myWeapon.myCategory==ItemRes.ITEM_RANGE)
				{
					//按住槍或火箭手指向Terrian時，自動產生子彈
					MainChar.getInstance().BBLaserIsShort = true;
					if(myControlChar.canAttack() == true)
					{
							myControlChar.attack();
					}
				}
				else
				if(tt.fingerId==myJoyStickFingerID)
				{
					// Same enlarging as the aim rect: the stick area is centred on where the
					// finger first landed and is five times the original size.
					myRect.x += myControlOffset.x;
					myRect.y += myControlOffset.y;
					
					myRect.x -= myRect.width * 2;
					myRect.y -= myRect.height	* 2;
					
					myRect.width += myRect.width * 4;
					myRect.height += myRect.height * 4;
				
					myControlStickOffset = new UnityEngine.Vector2(tt.position.x-myRect.center.x, Screen.height-tt.position.y-myRect.center.y);
					
					// A finger within 4 pixels of the centre on both axes is a dead zone: running
					// stops and the touch is skipped.
					if(Mathf.Abs(tt.position.x-myRect.center.x)<4 &&  Mathf.Abs(Screen.height-tt.position.y-myRect.center.y)<4)
					{
						if(myControlChar.isRunning())
						{
							myControlChar.idleAnim();
							myControlChar.stopRun();

						}
						
						continue;
					}
				
				    		float angle = Mathf.Atan2(-(Screen.height-tt.position.y-myRect.center.y), tt.position.x-myRect.center.x);
					
					angle -=Mathf.PI*0.75F;
					
					float x = GlobalRes.MOVE_FORCE * Time.deltaTime * Mathf.Cos(angle);
					float y = GlobalRes.MOVE_FORCE * Time.deltaTime * Mathf.Sin(angle);
					
					// The character turns toward the stick only when no fire finger is aiming, so
					// a held gun keeps its aim rotation.
					if(myRangeFingerID==-1 && myControlChar.Status != GlobalRes.CHAR_JUMP_FIRE 
						&& myControlChar.Status != GlobalRes.CHAR_JUMP_BACK 
						&& myControlChar.Status != GlobalRes.E_DIE
						&&  true == myControlChar.isEnalbeRotate )
					{
						saveRot = myControlChar.boundRotation(Mathf.PI*0.5F + Mathf.Atan2 (x, y));
						myControlChar.mySavedRotation = saveRot;
					}
					
					if(myControlChar.canMove())
					{
						
						float bonus=0.0f;
						float newMoveSpeed;
						if(myControlChar.myCharStat.myStatusManager.isStatusActivate(16))
							bonus=myControlChar.FastMoverMoveSpeed;
						else
							bonus=0.0f;
					
					
				     		// Speed is clamped to 5..12×(1+bonus). For example, myMoveSpeed 15
				     		// with bonus 0.5 gives 22.5 and is capped to 18, while 3 with no bonus
				     		// is raised to 5.
				     		newMoveSpeed=myControlChar.myMoveSpeed*(1+bonus);
					
				     		if(newMoveSpeed>12*(1+bonus)){
							newMoveSpeed=12*(1+bonus);
						}else if(newMoveSpeed<5){
							newMoveSpeed=5;
						}
					
						// Moving while the fire finger is held uses half speed, so 18 becomes 9.
						float move = newMoveSpeed*0.5f;
						
						if(myRangeFingerID==-1)
						{
							move = newMoveSpeed;	
						}
					
						// Angle between the stick direction and the facing; more than π/2 either
						// way means moving away from the aim, which plays the back animation.
						float estrot = myControlChar.boundRotation(Mathf.PI*0.5F + Mathf.Atan2 (x, y) - saveRot);
					
						if(myRangeFingerID!=-1)
						{
							if(Mathf.Abs(estrot)>Mathf.PI*0.5F)
							{
								myControlChar.backAnim();
							}
							else
							{
								myControlChar.runAnim();
							}
						}
						else
						{
							myControlChar.runAnim();
						}
						
						// The character whose name matches this string moves twice the distance
						// per frame.
						int moveTime = 1;
						
						if(MainCharStat.getInstance().myCharName.CompareTo("Johnny")==0)
						{
							moveTime = 2;
						}
						
						// Movement stays in the XZ plane: x comes from the cosine and z from the
						// sine of the turned angle.
						myControlChar.myCharController.Move(new UnityEngine.Vector3(move * Time.deltaTime * Mathf.Cos(angle)*moveTime , 0, move * Time.deltaTime * Mathf.Sin(angle)*moveTime));
					}
					else
					{
						if(myControlChar.isRunning())
						{
							myControlChar.idleAnim();
						
							myControlChar.stopRun();
						}
						
						MainChar.getInstance().BBLaserIsShort = false;
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// Releases the fire finger, idles the character and clears the laser and Type10 flags that
	/// held fire sets.
	/// </summary>
	protected void resetRangeButton()
	{
		myButton1Offset = UnityEngine.Vector2.zero;
		myButton1StickOffset = UnityEngine.Vector2.zero;
		myRangeFingerID = -1;
		myControlChar.resetAttack();
		myControlChar.idleAnim();
		
		MainChar.getInstance().BBLaserIsShort = false;
		
		isGunAttack = false;
		myControlChar.Type10IsShort = false;
	}
	
	/// <summary>
	/// Releases the stick finger; if the character was running, it idles in the gun pose when a
	/// fire finger is still held.
	/// </summary>
	protected void resetJoyStickButton()
	{
		myControlOffset = UnityEngine.Vector2.zero;
		myControlStickOffset = UnityEngine.Vector2.zero;
		
		if(myControlChar.isRunning())
		{
			if(myRangeFingerID!=-1)
			{
				myControlChar.idleAnimForGun();
			}
			else
			{
				myControlChar.idleAnim();
			}
			
			myControlChar.stopRun();
		}
		
		myJoyStickFingerID = -1;		
	}
	
	/// <summary>
	/// Touch y counts from the bottom while rect y counts from the top, so y is flipped with
	/// Screen.height; points on an edge count as inside.
	/// </summary>
	public bool isWithinRect(UnityEngine.Rect rect, UnityEngine.Vector2 pos) 
	{
	 	
		if(pos.x < rect.x || pos.x > rect.x + rect.width || Screen.height - pos.y < rect.y || Screen.height - pos.y > rect.y + rect.height)
		{
			return false;
			
		}
	 	return true;
	}
	
	/// <summary>
	/// Drops both finger roles and their offsets without touching animation; repeated calls do
	/// nothing until isOutControl is cleared.
	/// </summary>
	public void resetControl()
	{
		if(isOutControl == true)
			return;
		
		myJoyStickFingerID = -1;		
		myControlOffset = UnityEngine.Vector2.zero;
		myControlStickOffset = UnityEngine.Vector2.zero;
		
		myRangeFingerID = -1;
		myButton1Offset = UnityEngine.Vector2.zero;
		myButton1StickOffset = UnityEngine.Vector2.zero;
		isGunAttack = false;
		isOutControl = true;
	}
	
	/// <summary>
	/// Does nothing unless enableSkill5 ran. Casts a ray up to 100 units against the terrain layer
	/// and places a target at the hit, replacing any target still in the current slot.
	/// </summary>
	public void skill5TouchBeganEvent(Vector2 touchPoint)
	{
		if(!isSkill5Set)
		return;
		
		Ray ray;
		UnityEngine.Vector2 newPoint = new Vector2(touchPoint.x,touchPoint.y);
		ray = MainCamera.getInstance().getCam().ScreenPointToRay(newPoint);

		RaycastHit hit;
		if(Physics.Raycast(ray.origin, ray.direction,out hit,100,GlobalRes.LAYER_TERRAIN_ID ))
		{
					if(mySkill5EffectObj[curSkill5Index]!=null)
					{
						EffectManager.getInstance().removeEff(mySkill5EffectObj[curSkill5Index]);
				
						mySkill5EffectObj[curSkill5Index] = null;
					}
			
					mySkill5EffectObj[curSkill5Index] = EffectManager.getInstance().createEffectAtPoint("eff-skill05t",hit.point,-999f);
			
					CannonTarget cannonTarget = mySkill5EffectObj[curSkill5Index].GetComponent<CannonTarget>();
						
					Weapon weapon = MainCharStat.getInstance().getEqList()[UIInventory.UI_RANGE] as Weapon;

					// Damage is the skill-13 value at index 3 times (weapon level + 1), truncated
					// to int; a value of 20 at level 2 gives 60.
					int dmg = (int)(MainCharStat.getInstance().mySkillManager.getSkillByID(13)
									     .getMySkillByIndex(3) * (weapon.myLevel + 1 ));
							
					cannonTarget.init();
			
					cannonTarget.setDamage(dmg);
		}
		
	}
	
	public void skill5TouchMoving(Vector2 touchPoint)
	{
		
		// Casting a Unity object to bool gives false for null or destroyed objects, so a removed
		// target is skipped.
		if(!(bool)mySkill5EffectObj[curSkill5Index])
		return ;
		
		if(!isSkill5Set)
		return;
		
		Ray ray;
		UnityEngine.Vector2 newPoint = new Vector2(touchPoint.x,touchPoint.y);
		ray = MainCamera.getInstance().getCam().ScreenPointToRay(newPoint);
		
		RaycastHit hit;
		if(Physics.Raycast(ray.origin, ray.direction,out hit,100,GlobalRes.LAYER_TERRAIN_ID ))
		{
			mySkill5EffectObj[curSkill5Index].transform.position = hit.point;
		}
	}
	
	/// <summary>
	/// Fires the current target, ends the skill on MainChar and advances the ring, with slot 9
	/// wrapping to 0. The slot forgets the object, which stays registered with EffectManager.
	/// </summary>
	public void skill5TouchEnd(Vector2 touchPoint)
	{
		if(!isSkill5Set)
		return;
		
		if(!(bool)mySkill5EffectObj[curSkill5Index])
		return ;
	
		CannonTarget cannonTarget = mySkill5EffectObj[curSkill5Index].GetComponent<CannonTarget>();
		
		cannonTarget.actviate();
		
		MainChar.getInstance().endSkill5();

		mySkill5EffectObj[curSkill5Index]=null;
				
				curSkill5Index++;
	
				if(curSkill5Index>9)
				{
					curSkill5Index = 0;
				}
	}
	
	public void cancelSkill5()
	{
		for(int tt= 0; tt < 10 ; tt++)
		{
			EffectManager.getInstance().removeEff(mySkill5EffectObj[tt]);
				
			mySkill5EffectObj[tt] = null;
		}
		
		isSkill5Set = false;
	}
	
	public void enableSkill5()
	{
		curSkill5Index = 0;
		isSkill5Set = true;
	}
	
	public void disableSkill5()
	{
		isSkill5Set = false;
	}
	
	/// <summary>
	/// Activates every slot that still holds a live target not yet active; slots cleared by
	/// skill5TouchEnd are skipped.
	/// </summary>
	public void forceActivateAllSkill5()
	{
		for(int i=0;i<10;i++)
		{
			if(!(bool)mySkill5EffectObj[i])
				continue;
			CannonTarget cannonTarget = mySkill5EffectObj[i].GetComponent<CannonTarget>();
		
			if(cannonTarget.getActivate()==false)
			{
				cannonTarget.actviate();
			}
		}
		
	}
}
