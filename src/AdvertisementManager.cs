/*
 * Runs three in-game ad kinds for a Unity scene: a full-screen house ad, a rotating icon ad and an
 * Android alert dialog ad. Each kind has its own loaded flag, show flag and enable switch. init
 * must run once before anything else; it resets state, restores last-shown times and counters, and
 * publishes the instance. Each frame the host calls process, which raises the icon and dialog show
 * flags when their timing rules allow and then runs the house and icon timers. Draw uses GUI
 * calls, so it belongs in the GUI pass. Outside callers feed in images, links and frequencies, and
 * downloaded images are cached as PNGs under persistentDataPath/ads.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class AdvertisementManager : MonoBehaviour {
		public ApplicationLogin myAppLogin;
		private static string gravity = "top";
		/// <summary>
		/// Static, so it is shared by every instance: once one instance has run init, init on any
		/// later instance returns at once and _instance keeps pointing at the first.
		/// </summary>
		private static bool inited = false;

		private static bool ShowRotateAds = false;

		//ads object
		public static int MAXLINKS = 10;

		/// <summary>
		/// Indices into allAdsFreqArray and allAdsboolArray; TYPE_COUNT sizes both arrays and
		/// bounds every loop over them.
		/// </summary>
		private static int TYPE_APPBANK = 0;
		private static int TYPE_NEND = 1;
		private static int TYPE_IMOBILE = 2;
		private static int TYPE_ADMOB = 3;
		private static int TYPE_ADWHIRL = 4;
		private static int TYPE_WINGIT = 5;
		private static int TYPE_AMOAD = 6;
		private static int TYPE_ADMEDIATION = 7;
        private static int TYPE_SMARTMAD = 8;
		private static int TYPE_COUNT = 9;

		/// <summary>
		/// In seconds; it is both the refresh countdown period and the time each icon stays up
		/// before a new one is picked.
		/// </summary>
		private float REFRESH_DURATION = 30f;
	
		private bool myHideAllAds = false;
	
		private float refreshDuration;
		private static float ROTATE_TIME;

		//ads id
		private string myAdwhirlKey;
		private string myNendID;
		private string mySpotID;
		private string myAdmobKey;
		private string myAdmobMediationKey;
		
		/// <summary>
		/// Per-network weights for randomRotateAds, indexed by the TYPE_ constants; init zeroes
		/// them all, and 0 means disabled.
		/// </summary>
		private static int[] allAdsFreqArray = new int[TYPE_COUNT];
		private static bool[] allAdsboolArray = new bool[TYPE_COUNT];
		private bool myAdLoaded;
		private bool myShowAds;
		
		// ---- NEW House ADS ---
		private Texture2D myHouseImage;
		private string myHouseLink;
		private bool myNeedShowHouseAds = true;
		
		/// <summary>
		/// Minutes between house ads; init sets 120 and setHouseFreq overrides it.
		/// </summary>
		private int myHouseFreq;
		private bool myShowHouseAds;
		private bool myHouseAdsLoaded;
		public GUIStyle btnHouseAdsClose;
		private DateTime myLastShowHouseAdsTime;
    
	    public Texture2D myTex_houseClose;

		// ---- NEW Dialog Ads ---
		private int myDialogCount = 0;
		
    
		// ---- NEW Icon ADS ---
		private Texture2D[] myIconImage;
		private string[] myIconLink;
  	
  		private Texture2D myIconAd;
  		
  		private int myTotalIcon = 0;
  		/// <summary>
  		/// Index of the icon now shown; the click handler uses it to pick the link as well, so
  		/// myIconImage and myIconLink must share indices.
  		/// </summary>
  		private int myIconAdNo;
  		/// <summary>
  		/// Counts finished icon downloads; icons only count as loaded once this equals myTotalIcon,
  		/// so setTotalIcon has to be called before the downloads finish.
  		/// </summary>
  		private int myIconLoadedCount = 0;
		
    	/// <summary>
    	/// Countdown in seconds to the next icon pick; it starts at 0, so the first pick happens on
    	/// the first processIconAds after the icons load.
    	/// </summary>
    	private float myTimer_Icon;
    	private bool myShowIconAds;
    	private bool myIconAdsLoaded;
    	public float myIconSize = 96;

		private string myDialogText;
		private string myDialogLink;
		private int myDialogFreq;
		private bool myShowDialogAds;
  		private bool myDialogAdsLoaded;
  		private string[] myDialogButton;
  		
  		private DateTime myLastShowDialogAdsTime;
    
		/// <summary>
		/// Number of process frames that isShowingHouseAds keeps reporting true after an ad tap, so
		/// the same touch does not also reach the game.
		/// </summary>
		private int myAdsDelay = 0;
		
  		public Texture imgBG;
  		
	/* config */
	public bool myIsBannerTop = false;
	public bool myIsEnableDialog = false;
    public bool myIsEnableBanner = true;
    public bool myIsEnableHouse = false;
    public bool myIsEnableIcon = false;
		
    // Play Haven ADS count
	private static int DIALOG_COUNT = 7;
	/// <summary>
	/// isPlayHavenAdsOK returns true once every this many calls.
	/// </summary>
	private static int PLAY_HAVEN_COUNT = 5;
		
	// Play Haven ADS
	private int myPlayHavenCounter;
	
	//
	private int myCurrentAdsId;
    private static float myIconPosX = 0;
    private static float myIconPosY = 0;
    
	/// <summary>
	/// Null until init finishes, since it is assigned as the last step before inited.
	/// </summary>
	public static AdvertisementManager _instance = null;
	public static AdvertisementManager getInstance(){
		return _instance;
	}

        private GUIStyle myAdsStyle = new GUIStyle();

        public void init()
        {
			if (inited) return;

			// Needs an object at exactly this hierarchy path; if there is none, Find returns null
			// and the GetComponent call throws.
			GameObject obj = GameObject.Find("GameObject/Code/ApplicationLogin");
			myAppLogin = (ApplicationLogin)obj.GetComponent("ApplicationLogin");

			myHideAllAds = false;
	
			// ---- NEW House ADS ---
			myHouseImage = new Texture2D(0, 0);
			myHouseLink = string.Empty;
			myShowHouseAds = false;
			myHouseAdsLoaded = false;
			myHouseFreq = 120;
	
			// Set the last show house ads time so it's not immediate show
			myAdsDelay = 0;
	    
			// With the default "0" the stored time is tick 0, far in the past, so a house ad is
			// eligible as soon as it is loaded. Any non-numeric stored string makes long.Parse
			// throw.
			string lastTime = PlayerPrefs.GetString("KEY_LAST_HOUSE_ADS_TIME","0");
			long ltime = long.Parse(lastTime);
			myLastShowHouseAdsTime = new DateTime(ltime);
	    
			// ---- NEW Icon ADS ---
			myIconImage = new Texture2D[MAXLINKS];
			myIconLink = new string[MAXLINKS];
			myShowIconAds = false;
			myIconAdsLoaded = false;
			
			myShowDialogAds = false;
			myDialogAdsLoaded = false;
			// Index 1 is the positive button, and alertButtonClicked compares against the literal
			// "Install", so this text and that check must change together.
			myDialogButton = new string[2];
			myDialogButton[0] = "Cancel";
			myDialogButton[1] = "Install";
			
			// Set the last show dialog ads time so it's not immediate show
			lastTime = PlayerPrefs.GetString("KEY_LAST_DIALOG_ADS_TIME","0");
			ltime = long.Parse(lastTime);
			myLastShowDialogAdsTime = new DateTime(ltime);
			
			for(int i=0;i<TYPE_COUNT;i++)
			{
				allAdsFreqArray[i] = 0;	// 0 is disable;
				allAdsboolArray[i] = false;
			}
			
			// These two counters live in the PreviewLabs store, while the ad timestamps use
			// UnityEngine.PlayerPrefs; SaveAdsData writes back the same two keys.
			myDialogCount = PreviewLabs.PlayerPrefs.GetInt("Dialog_Count_Key", 0);
			myPlayHavenCounter = PreviewLabs.PlayerPrefs.GetInt("Play_Haven_ADS_Count", 0);
            // Turns on all four ad kinds whatever the inspector flags held.
            setShowDialogAds(true);
            setShowIconAds(true);
            setShowHouseAds(true);
            setShowBanner(true);
			_instance = this;
			inited = true;
		}

		//Return false if there is a full size ADs. Game will know and not process touch event
		public bool canUITouch()
		{
			// A full-screen ad blocks touch only while its kind is enabled; a shown icon never
			// blocks.
			if(myIsEnableDialog && myShowDialogAds)
			{
				Debug.Log("Showing Dialog!!");
				return false;
			}
			
			if(myIsEnableHouse && myShowHouseAds)
			{
				Debug.Log("Showing House!!");
				return false;
			}

			return true;
		}
		
		public void SaveAdsData()
		{
			PreviewLabs.PlayerPrefs.SetInt("Dialog_Count_Key", myDialogCount);
			PreviewLabs.PlayerPrefs.SetInt("Play_Haven_ADS_Count", myPlayHavenCounter);
		}

        public void setShowBanner(bool isEnable)
        {
        }

        public void hideBannerAds()
        {
			myShowAds = false;
        }
	
		public void showBanner()
		{
			myShowAds = true;
		}

		public void ignoreRefreshAds(bool ignoreRefresh)
		{
			if (!myShowAds || !myAdLoaded)
			{
				return;
			}
		}

        public void process()
        {
            // Order matters: canShowDialog also stamps and persists the dialog time, so calling it
            // marks a dialog as shown even before showDialogAds runs.
            if (canShowIcon())
            {
                myShowIconAds = true;
            }
			
			if (canShowDialog())
			{
				myShowDialogAds = true;
			}

            processAds();
        }

		/////////////////////////////////////////////////////////////////////////////////////////
		// Private Function
		/////////////////////////////////////////////////////////////////////////////////////////
		private void processAds()
		{
			// refreshDuration starts at 0, so it is reset to REFRESH_DURATION on the first frame
			// and then counts down and wraps.
			refreshDuration -= Time.deltaTime;
			if (refreshDuration <= 0)
			{
				refreshDuration = REFRESH_DURATION;
			}
			
			// Called every frame while a dialog is pending; showDialogAds only acts on frames
			// where canShowDialog raised myShowDialogAds, and then clears it.
			if(myIsEnableDialog && isDialogOK())
			{
				showDialogAds();
          	}
			
			processHouseAds();
			processIconAds();
		}
	
		private void processIconAds()
		{
			//Image Ads position randomizer
			if(!myIconAdsLoaded)
			{
			    return;
			}
			
			if(myTimer_Icon <= 0)
			{
			    if(myTotalIcon>0)
			    {
				    // The int overload excludes the upper bound, so with 3 icons the pick is 0, 1
				    // or 2. If that slot has no texture, the previous icon stays up but the timer
				    // still resets.
				    myIconAdNo = UnityEngine.Random.Range(0, myTotalIcon);
				    if(myIconImage[myIconAdNo] != null)
				    {
				   		myIconAd = myIconImage[myIconAdNo];
                    }
			      	myTimer_Icon = REFRESH_DURATION;
			    }
		    }
		    else
			    myTimer_Icon -= Time.deltaTime;
		}
	
		private void processHouseAds()
		{
		   	// wait for house ads delay to disppear. this is because touch event
		    if (myAdsDelay > 0)
			{
				// Counts down one per frame; isShowingHouseAds stays true until it reaches 0.
				myAdsDelay--;
			}
	      
		    if(!myNeedShowHouseAds)
			{
			    return;
		    }

		   	if(!myHouseAdsLoaded)
			{
				return;
		   	}
		    
		    if(myShowHouseAds)
			{
				return;
			}
		   
		   	// disable the house ads
			if(!myIsEnableHouse)
			{
				return;
			}

			// Example: last shown at 10:00 with myHouseFreq 120 gives an interval of 12:00, and
			// nothing shows before then, using local time.
			DateTime intervalTime = new DateTime(myLastShowHouseAdsTime.Ticks);
			intervalTime = intervalTime.AddMinutes(myHouseFreq);
			if(DateTime.Now < intervalTime)
			{
				return;
			}
			
			// Showing the house ad hides the banner and the icon, and the time is stored as a tick
			// string so that init's long.Parse can read it back.
			myShowHouseAds = true;
			hideBannerAds();
			myShowIconAds = false;
			myLastShowHouseAdsTime = DateTime.Now;
			long ltimConverted = myLastShowHouseAdsTime.Ticks;
			PlayerPrefs.SetString("KEY_LAST_HOUSE_ADS_TIME",""+ltimConverted);
		}

        public void randomRotateAds()
        {
			// Weighted pick over allAdsFreqArray: each network owns a run of numbers as long as
			// its weight.
			int total = 0;
			int randIndex = -1;
			for(int i = 0; i < TYPE_COUNT; i++)
			{
				total+= allAdsFreqArray[i];
			}
	
			// Example: weights [3,0,2] give total 5, and the int Range returns 1 to 4; for 4,
			// subtracting 3 leaves 1, 0 leaves 1, and 2 leaves -1, so index 2 is chosen.
			int num = (int)Mathf.Round(UnityEngine.Random.Range(1,total));
			Debug.Log("randIndex:"+num);
			for(int i = 0; i < TYPE_COUNT; i++)
			{
				num-= allAdsFreqArray[i];
       
				if(num<=0)
				{
					randIndex = i;
					break;
				}
			}

			// randIndex stays -1 when no running value reaches 0 or below.
			setCurrAds(randIndex);
        }

        public void setCurrAds(int pickI)
        {
        }
		
		public void setBannerTop()
		{
			myIsBannerTop = true;
		}
		
		public void setBannerDown()
		{
			myIsBannerTop = false;
		}

        public void defualtads()
        {
        }

        public void Setgravity(string gra)
        {
	    	gravity = gra;
        }

        public void setAdmobKey(string key, int ratio)
        {
        }

		public void setAdmobMediationKey(string key, int ratio)
		{
		}
	
	    /////////////////////////////////////////////////////////////////////////////////
	    // HOUSE ADS
	    /////////////////////////////////////////////////////////////////////////////////
	    
	    private bool canShowAds() 
	    {
		    // True when a banner is loaded but not currently shown.
		    if (myAdLoaded && !myShowAds)
				return true;
			else
				return false;
		}
		
		public IEnumerator setHouseImage(String imageURL)
		{
			WWW image = new WWW("http://"+imageURL);
		    yield return image;
		    while (true) 
		    {
			    if (image.isDone) 
			    {
				    myHouseImage = new Texture2D(image.texture.width,image.texture.height,TextureFormat.ARGB32, false);
				    image.LoadImageIntoTexture(myHouseImage);
				    myHouseImage = image.texture;
				 	saveAdImage("houseAd.png", myHouseImage);
				    if(!myHouseAdsLoaded)
					    myHouseAdsLoaded = true;
				    break;
			    }
		    }
		}
		
		public void setHouseLink(String linkURL)
		{
			myHouseLink = linkURL;
			// Stored under ADS_HOUSE_ADS_LINK in addition to the field; this class does not read
			// it back.
			PlayerPrefs.SetString("ADS_HOUSE_ADS_LINK", linkURL);
		}
		
		public void setHouseFreq(int freq)
		{
			myHouseFreq = freq;
		}
		
		public void DrawHouseAds()
		{
			if(myHideAllAds) return;

			if(!myHouseAdsLoaded)
				return;
	
			if(myShowHouseAds)
			{
				// The background texture covers the whole screen before the ad group is laid out
				// over it.
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),imgBG);
				Rect imgRect = new Rect(0, 50, 100, 100);
				Rect imgPos = GlobalRes.scaleByPhone(imgRect);
				
				float innerW = 0;
				float innerH = 0;
				// Landscape: the image is the screen height minus the close button, with a width
				// of 2/3 of that. Portrait: the width is 80% of the screen and the height is 1.5
				// times it, so a 720-pixel-wide screen gives 576 by 864.
				if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
				{
					innerH = Screen.height - imgPos.height;
					innerW = innerH*2/3;
				}
				else
				{
					innerW = Screen.width * 0.8f;
					innerH = innerW * 1.5f;
				}	    
				
				// adjust rendered group
				Rect innerRnd = new Rect(0, 0, innerW + imgPos.width, innerH + imgPos.height);
				// Centres the group, which is sized to hold the image plus one close-button width
				// and height.
				innerRnd.x = Screen.width/2f - innerRnd.width/2;
				innerRnd.y = Screen.height/2f - innerRnd.height/2;

				// ---- start render group ---
				GUI.BeginGroup(innerRnd);
					// Group coordinates are local, so this puts the close button against the right
					// edge of the group; the image starts at the scaled half-width and
					// three-quarter-height of that button's rect.
					imgPos.x = innerRnd.width - imgPos.width;
					Rect buttonPos = GlobalRes.scaleByPhone(new Rect(imgRect.width/2, imgRect.height*3/4, 0, 0));
					buttonPos.width = innerW;
					buttonPos.height = innerH;
				    GUI.DrawTexture(buttonPos, myHouseImage);
					// The close button is tested before the image button, so a tap where they
					// overlap closes the ad instead of opening the link.
					if(GUI.Button(imgPos, string.Empty, btnHouseAdsClose))
					{
						myShowHouseAds = false;
						myShowIconAds = true;
						randomRotateAds();
						myLastShowHouseAdsTime = DateTime.Now;
						setShowHouseAds(false);
						// Ends the group before the early return so that BeginGroup and EndGroup
						// stay paired.
						GUI.EndGroup();
						return;
					}
					if(GUI.Button(buttonPos, string.Empty, GUIStyle.none))
					{
						Debug.Log("House Touch!!");
				   	 	//detect house ads
						if(detectHouseAds())
						{
							// Keeps isShowingHouseAds true for one more frame after the link
							// opens.
							myAdsDelay = 1;	// run an extra frame
						}
					}
				GUI.EndGroup();
				// ---- end render group ---
			}
		}
		
		/// <summary>
		/// Opens the link and switches back to the icon ad; unlike the close button, it does not
		/// restamp myLastShowHouseAdsTime.
		/// </summary>
		private bool detectHouseAds()
		{
			if(!myShowHouseAds)
			{
				return false;
			}
			
	  		Application.OpenURL("http://"+myHouseLink);
			myShowHouseAds = false;
			myShowIconAds = true;
			return true;
		}
	
		public void needShowHouseAds(bool show)
		{
			myNeedShowHouseAds = show;
		}
		
		public bool isShowingHouseAds()
		{
			if(myAdsDelay!=0)
				return true;
	
			return myShowHouseAds;
		}

		/////////////////////////////////////////////////////////////////////////////////
		// ICON ADS
		/////////////////////////////////////////////////////////////////////////////////
		public IEnumerator setIconImage(string imageURL, int index)
		{
			WWW image = new WWW("http://"+imageURL);
		    yield return image;
		    while (true) 
		    {
			    if (image.isDone) 
			    {
				    myIconImage[index] = new Texture2D(image.texture.width,image.texture.height,TextureFormat.RGBA32, false);
				    image.LoadImageIntoTexture(myIconImage[index]);
				    myIconImage[index] = image.texture;
				 	saveAdImage("iconAd"+index+".png", myIconImage[index]);
				 	myIconLoadedCount++;
				    // Counts completions, not distinct indices, so loading one index twice also
				    // moves toward myTotalIcon.
				    if(myIconLoadedCount == myTotalIcon)
				    {
				    	Debug.Log("All icon image loaded complete");
				    	myIconAdsLoaded = true;
				    }
				    break;
			    }
		    }
		}
		
		public void setIconLink(String linkURL, int index)
		{
			myIconLink[index] = linkURL;
			PlayerPrefs.SetString("ADS_ICON_ADS_LINK_"+index, linkURL);
		}
		
		public void setTotalIcon(int total)
		{
		    myTotalIcon = total;
		}

        /////////////////////////////////////////////////////////////////////////////
        //
        // This is the main draw
        //
        /////////////////////////////////////////////////////////////////////////////
        public void Draw()
        {
            // Nothing draws until init has run.
            if (!inited)
            {
                return;
            }

            if (myIsEnableIcon)
            {
                DrawIconAds();
            }

            if (myIsEnableHouse)
            {
                DrawHouseAds();
            }
        }

		public void setIconPosXY(float _x, float _y)
		{
            myIconPosX = _x;
            myIconPosY = _y;
		}

		public void DrawIconAds()
		{
            if (myHideAllAds) return;

            if (!myIconAdsLoaded)
			{
				return;
			}
			
		    if(myShowIconAds)
		    {
                if (myIconAd != null)
                {
                    // The position comes from setIconPosXY and the size from myIconSize, and both
                    // are scaled together by GlobalRes.scaleByPhone.
                    Rect uAdsRect = GlobalRes.scaleByPhone(new Rect(myIconPosX, myIconPosY, myIconSize, myIconSize));
                    myAdsStyle.normal.background = myIconAd;
                    if (GUI.Button(uAdsRect, string.Empty, myAdsStyle))
                    {
                        // Icon taps are ignored while a house ad is up.
                        if (!myShowHouseAds)
                        {
                            Application.OpenURL("http://" + myIconLink[myIconAdNo]);
                            //run an extra frame to avoid clicking message existing again
                            myAdsDelay = 1;
                        }
                    }
                }
                else
                {
                    // With no icon texture chosen yet, the countdown is cut to at most half a
                    // second so that a new pick comes soon.
                    if (myTimer_Icon > 0.5f)
                        myTimer_Icon = 0.5f;
                }
		    }
		}

		public void SetIConAdsSize(float size)
		{
            myIconSize = size;
		}
	
		/// <summary>
		/// Reacts to any left mouse press anywhere on screen, not only on the icon rect.
		/// </summary>
		private bool detectIconAds()
		{
			if(!myShowIconAds)
			{
				return false;
			}
			
		   	if (Input.GetMouseButtonDown(0))
			{
		   		Application.OpenURL("http://"+myIconLink[myIconAdNo]);
				return true;
			}

			return false;
		}
		
		private bool canShowIcon()
		{
			if (!myShowIconAds && myIconAdsLoaded && !myShowHouseAds)
				return true;
			else
				return false;
		}
		
		/////////////////////////////////////////////////////////
		// Dialog  ADS
		/////////////////////////////////////////////////////////
		public void setDialogText(String text)
		{
			myDialogText = text;
		}
		
		public void setDialogLink(String link)
		{
			myDialogLink = "http://"+link;
		}
		
		public void setDialogFreq(int freq)
		{
			myDialogFreq = freq;
			// Setting the frequency is what marks the dialog as loaded, so the text and link
			// should be set before it.
			myDialogAdsLoaded = true;
		}
		
		public void showDialogAds()
		{
			if(myHideAllAds) return;

			if(!myDialogAdsLoaded)
				return;
	
			if(myShowDialogAds)
			{
				Debug.Log("Show Alert Dialog!");
				// Handlers are added each time an alert shows; alertButtonClicked and
				// dismissingViewControllerEvent each remove themselves when they fire.
				EtceteraAndroid.showAlert (string.Empty, myDialogText, myDialogButton[1], myDialogButton[0]);
				EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
				EtceteraAndroidManager.webViewCancelledEvent += dismissingViewControllerEvent;			
			
				myShowDialogAds = false;
			}
		}
		
		public void addDialogCount()
		{
			myDialogCount++;
		}
		
		public bool isDialogOK()
		{
			if(myDialogCount >= 1)
				return true;
				
			return false;
		}
		
		 private void alertButtonClicked( string text )
		{
			// Matches the positive button text in myDialogButton[1]; the link opens both in the
			// plugin web view and through Application.OpenURL.
			if(text =="Install")
			{
				EtceteraAndroid.showWebView(myDialogLink);
				Application.OpenURL(myDialogLink);
			}
			EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
  			// Clears the pending count whichever button was pressed, so isDialogOK is false until
  			// addDialogCount runs again.
  			myDialogCount = 0;
		}
		
		private void dismissingViewControllerEvent()
		{
			EtceteraAndroidManager.webViewCancelledEvent -= dismissingViewControllerEvent;
		}

		private bool canShowDialog()
		{
			if(!myDialogAdsLoaded)
				return false;

			if(!isDialogOK())
			{
				return false;
			}

			// Same interval rule as house ads; on success it stamps and persists the time, so each
			// call that returns true starts a new waiting period.
			DateTime intervalTime = new DateTime(myLastShowDialogAdsTime.Ticks);
			intervalTime = intervalTime.AddMinutes(myDialogFreq);
			if(DateTime.Now < intervalTime)
			{
				return false;
			}
			
			myLastShowDialogAdsTime = DateTime.Now;
			long ltimConverted = myLastShowDialogAdsTime.Ticks;
			PlayerPrefs.SetString("KEY_LAST_DIALOG_ADS_TIME",""+ltimConverted);
			return true;
		}
		
		/////////////////////////////////////////////////////////
		// save and load ADS image 
		/////////////////////////////////////////////////////////
		private bool isAdImageExist(string name)
	  	{
	    	// Has the side effect of creating the ads folder if it is missing.
	    	if (!Directory.Exists(Application.persistentDataPath+ "/ads/"))
			{
	      		Directory.CreateDirectory(Application.persistentDataPath + "/ads/");
	    	}
		    if (File.Exists(Application.persistentDataPath +"/ads/"+ name))
			{
		     	return true;
			}
		    return false;
		}
	
		private void saveAdImage(string name, Texture2D image)
	  	{
	    	byte[] bytes = image.EncodeToPNG();
	    	if (!Directory.Exists(Application.persistentDataPath+ "/ads/"))
			{
	      		Directory.CreateDirectory(Application.persistentDataPath + "/ads/");
	    	}
	    
	    	File.WriteAllBytes(Application.persistentDataPath +"/ads/"+ name, bytes);
	  	}
	
		private Texture2D loadAdImage(string name)
	    {
	    	if (!Directory.Exists(Application.persistentDataPath+ "/ads/"))
			{
	      		Directory.CreateDirectory(Application.persistentDataPath + "/ads/");
	    	}
	    
		    // ReadAllBytes throws if the file is absent, so isAdImageExist should be checked
		    // first; LoadImage resizes the empty texture to the image.
		    byte[] data = File.ReadAllBytes(Application.persistentDataPath +"/ads/"+ name);
			Texture2D house = new Texture2D(0,0);
		    house.LoadImage(data); 
		    return house;
		}
	
	public void hideAllAds(bool hide)
	{
		myHideAllAds = hide;
	}
	public void setShowDialogAds(bool isEnable)
	{
		myIsEnableDialog = isEnable;
	}
	
	public void setShowHouseAds(bool isEnable)
	{
		myIsEnableHouse = isEnable;
	}
	
	public void setShowIconAds(bool isEnable)
	{
		myIsEnableIcon= isEnable;
	}

        ///////////////////////////////////////////////////////////////////////////
        // Show more app
        ///////////////////////////////////////////////////////////////////////////
	public void ShowMoreApp()
    {
        Debug.Log("More App Press!");
    	// Opens a fixed page in the plugin's web view.
    	EtceteraAndroid.showWebView("http://normenix.example/app/apps2.php?l=en&os=android&pn=com.jalnotia.exsilium");
    }
    	
	public bool isPlayHavenAdsOK()
	{
		// The counter grows on every call and is saved by SaveAdsData: calls 1 to 4 return false,
		// and call 5 returns true and resets it to 0.
		myPlayHavenCounter++;
		
		if(myPlayHavenCounter >= PLAY_HAVEN_COUNT)
		{
			myPlayHavenCounter = 0;
			return true;
		}
		
		return false;
	}
}
