/*
 * Picks "ja" or "en" from the system language and initializes six resource holders. On the first
 * run only, it then creates persistent prefabs from Resources, loads XML data, initializes the
 * game and sound managers, links the advertisement manager to the login component and opens the
 * title screen. A static flag makes any later instance only reinitialize the resource holders and
 * return.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;


public class s_bootstrap: MonoBehaviour {
    private ClassRes     myClassRes           = new ClassRes();
    private ItemBonusRes myItemBonusRes       = new ItemBonusRes();
    private SkillRes     mySkillRes           = new SkillRes();
    private EnemyAIRes   myEnemyAIRes         = new EnemyAIRes();
    private otherSettingRes myotherSettingRes = new otherSettingRes();
    private MeleeRateRes myMeleeRateRes       = new MeleeRateRes();
    public string myLanguage = string.Empty;

    /// <summary>
    /// Static, so it outlives this object and scene loads; it is set only after the full first-run
    /// setup, so later instances skip creating the persistent objects again.
    /// </summary>
    private static bool myStarted = false;
    void Awake() {
        myLanguage = Application.systemLanguage.ToString();
        // Any language other than Japanese becomes "en"; the result is passed to the stage and
        // enemy XML loaders.
        if ( myLanguage.CompareTo( "jp" ) == 0 ||
             myLanguage == SystemLanguage.Japanese.ToString() ) {

            myLanguage = "ja";
        }
        else {
            myLanguage = "en";
        }

        myClassRes.init();
        myItemBonusRes.init();
        mySkillRes.init();
        myEnemyAIRes.init();
        myMeleeRateRes.init();

        if ( myStarted == true ) {
            myotherSettingRes.init();
            return;
        }

        InGamePurchase ingamePurchase = null;

        // These prefabs are created before the getInstance calls below that use the same type
        // names.
        loadGameObject( "GameObject/Code/ItemRes" );
        loadGameObject( "GameObject/Code/StageRes" );
        loadGameObject( "GameObject/Code/EnemyRes" );
        loadGameObject( "GameObject/Code/LootPackRes" );
        loadGameObject( "GameObject/Code/EffectManager" );
        loadGameObject( "GameObject/Code/UIInterface" );
        loadGameObject( "GameObject/Code/SceneManager" );
        loadGameObject( "GameObject/Code/GeneralResourceManager" );
        loadGameObject( "GameObject/Code/CharStat" );
        loadGameObject( "GameObject/Code/Game" );
        loadGameObject( "GameObject/Code/BGMManager" );
        
        // Unlike loadGameObject, this names the object "InGamePurchase" and not its resource path.
        var obj = (GameObject)Instantiate( Resources.Load( "InGamePurchase" ) );
        obj.name = "InGamePurchase";
        ingamePurchase = (InGamePurchase)obj.GetComponent( "InGamePurchase" );
        DontDestroyOnLoad( obj );
        Game.getInstance().myInGamePurchase = ingamePurchase;

        loadGameObject( "StoreKitManager" );
        loadGameObject( "EtceteraManager" );

        ItemBonusRes.getInstance().loadXML();
        ItemRes.getInstance().loadXML();
        StageRes.getInstance().loadXML( myLanguage );
        EnemyRes.getInstance().loadXML( myLanguage );
        LootPackRes.getInstance().loadXML();
        // Runs after the XML loads on the first run; on later runs it is the only extra init.
        myotherSettingRes.init();

        UIInterface.getInstance().init();
        Game.getInstance().init();
        BGMManager.getInstance().Init();
        SoundManager.getInstance().Init();

        var ad =    loadGameObject( "GameObject/Code/AdvertisementManager" );
        var apL =   loadGameObject( "GameObject/Code/ApplicationLogin" );

        var Ad          = ad.GetComponent< AdvertisementManager >();
        var appl        = apL.GetComponent<ApplicationLogin>();

        // The login reference is set before Ad.init and startLogin run.
        Ad.myAppLogin = appl;

        Ad.Setgravity( "bottom" );
        Ad.SetIConAdsSize( 150F );
        Ad.init();
        appl.startLogin();

        var EManager = (GameObject)Instantiate(Resources.Load("GameObject/Code/OpenIAB/OpenIABEventManager"));
        EManager.name = "OpenIABEventManager";
        DontDestroyOnLoad(EManager);

        var Lis = (GameObject)Instantiate(Resources.Load("GameObject/Code/GiftizListener"));
        Lis.name = "GiftizListener";
        DontDestroyOnLoad(Lis);

        UIInterface.getInstance().gotoTitleScreen();
        // The bootstrap object removes itself; everything loaded above stays because of
        // DontDestroyOnLoad.
        Destroy( gameObject );
        myStarted = true;
    }

    public static GameObject loadGameObject( string objString ) {
        var obj = (GameObject)Instantiate( Resources.Load( objString ) );
        // The object takes the full path as its name, e.g. "GameObject/Code/Game".
        obj.name = objString;
        DontDestroyOnLoad( obj );
        return obj;
    }
    
    public void reset() {
   }
}
