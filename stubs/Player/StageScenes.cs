// Stand-in for the Unity player of this game: the stage scenes of the scene table. Every stage scene holds the same
// small set of root objects: the two UI cameras and the minimap camera, the ground the spawn points look for, and
// near the stage's start position one of each scene object the stage's jobs act on: a check point with a shop, the
// spawn point and the trigger the stage's event table names (xml/<stage>-<level>/Event: SpawnID 1, TriggerID 1),
// a chest generator, a door switch and its door, a breakable prop, an obstacle; stage 1 adds its tutorial's supply
// chest and triggers 2 and 12 (xml/1-1/Event). Away from the start, a second spawn point holds the stage's share of
// enemies 2-29 (stage 1's side quest counts the kills of its enemy 2 there: SpawnID 2); stage 3-3's enemy 28 has a
// third spawn point of its own, 35 m south of the start (SpawnID 3). GameTest comes first.
using UnityEngine;

public static class StandInStageScenes
{
    const int LAYER_TERRAIN = 8;
    const int LAYER_PROPS = 10;

    /// <summary>The spawn point and trigger ids the stages' event tables use.</summary>
    const int SPAWN_ID = 1;
    const int TRIGGER_ID = 1;

    /// <summary>The second spawn point of each stage, away from the start, and the enemies it holds: the stage's share
    /// of enemies 2-29 in id order; stage 2-3's boss (Stage06PropsManager.bossEnemyID, 19) alone on its stage's point,
    /// stage 3-3's 28 on a point of its own (below).</summary>
    const int SECOND_SPAWN_ID = 2;
    static readonly int[][] SECOND_SPAWN_ENEMIES = {
        new int[] { 2, 3, 4 }, new int[] { 5, 6, 7 }, new int[] { 8, 9, 10 },
        new int[] { 11, 12, 13 }, new int[] { 14, 15, 16, 17, 18 }, new int[] { 19 },
        new int[] { 20, 21, 22, 23 }, new int[] { 24, 25, 26 }, new int[] { 27, 29 } };

    /// <summary>Stage 3-3's third spawn point, 35 m south of the start, away from the other enemies, holds Agent (28)
    /// alone: its charge, made from that point (e028.prefab's SpAttack3Pos is the point's place), hurts any enemy it
    /// touches.</summary>
    const int AGENT_STAGE = 9;
    const int AGENT_SPAWN_ID = 3;
    static readonly Vector3 AGENT_SPAWN_OFFSET = new Vector3(0f, 0f, -35f);

    /// <summary>Builds the stage scene of this index; false when no stage uses it.</summary>
    public static bool Build(int index)
    {
        StageRes.Stage_INFO info = StageForScene(index);
        if (info == null) return false;
        Vector3 p = info.myStartPos;

        // GameTest first: its Start finds the cameras, preloads the menu pages and makes the player, which the
        // pages' own Start methods use.
        new GameObject("GameTest").AddComponent<GameTest>();
        BuildMainCamera();
        BuildItemMenuCamera();
        GameObject miniMap = new GameObject("MiniMapCam");
        miniMap.transform.position = p + new Vector3(0f, 300f, 0f);
        miniMap.AddComponent<Camera>();
        miniMap.AddComponent<MiniMapCam>();

        // The ground: spawn points cast down onto the terrain layer for their enemies' positions.
        GameObject terrain = new GameObject("Terrain");
        terrain.tag = "Terrain";
        terrain.layer = LAYER_TERRAIN;
        terrain.transform.position = p;
        BoxCollider ground = terrain.AddComponent<BoxCollider>();
        ground.size = new Vector3(400f, 1f, 400f);
        ground.center = new Vector3(0f, -0.5f, 0f);

        BuildStageObjects(info, p);
        if (info.myID == 9) BuildStage09Manager(p);
        if (info.myStage == 2 && info.myLevel == 3) BuildStage06PropsManager(p);
        return true;
    }

    static StageRes.Stage_INFO StageForScene(int index)
    {
        if (StageRes.getInstance() == null) return null;
        StageRes.Stage_INFO current = null;
        if (Game.getInstance() != null) current = StageRes.getInstance().getStageInfo(Game.getInstance().myGameStage);
        if (current != null && SceneManager.SCENE_GAME_START + current.mySceneID - 1 == index) return current;
        for (int id = 1; id <= GlobalRes.NUM_STAGE; id++)
        {
            StageRes.Stage_INFO info = StageRes.getInstance().getStageInfo(id);
            if (info != null && SceneManager.SCENE_GAME_START + info.mySceneID - 1 == index) return info;
        }
        return null;
    }

    /// <summary>The HUD camera (tag "MainCamera"): the rig carries MainCamera and the HUD screens, the Camera sits on
    /// a child (MainCamera.followPos moves the rig and resets the child).</summary>
    static void BuildMainCamera()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        GameObject lens = new GameObject("Camera");
        lens.transform.parent = cam.transform;
        lens.AddComponent<Camera>();

        // The subtitle box sits on its own child: UIMainGame links it by inspector (it takes its neighbours with
        // GetComponent), and Game.setEnableCamera shows and hides every UIMenu on the camera object itself.
        GameObject sub = new GameObject("SubTitle");
        sub.transform.parent = cam.transform;

        cam.AddComponent<MainCamera>();
        UIMainGame hud = cam.AddComponent<UIMainGame>();
        hud.myUiSubClass = sub.AddComponent<UISubTitle>();
        cam.AddComponent<UIQuestInfo>();
        cam.AddComponent<UICheckPoint>();
        SizeTutorial(cam.AddComponent<UITutorial>());
        cam.AddComponent<UIMiniMap>();
        cam.AddComponent<UIAppPurchase>();
        cam.AddComponent<UIStage9MiniMap>();
        hud.MainGameCam = cam;
    }

    /// <summary>The main menu camera (tag "ItemMenu"): UICharStatus and its pages, linked as they read each other.</summary>
    static void BuildItemMenuCamera()
    {
        GameObject cam = new GameObject("ItemMenu Camera");
        cam.tag = "ItemMenu";
        // Away from the stage: the menu model is placed in front of this camera.
        cam.transform.position = new Vector3(0f, -500f, 0f);
        cam.AddComponent<Camera>();
        GameObject light = new GameObject("Light");
        light.transform.parent = cam.transform;

        UICharStatus status = cam.AddComponent<UICharStatus>();
        status.camLight = light.AddComponent<Light>();
        UIInventory inventory = cam.AddComponent<UIInventory>();
        UISkill skill = cam.AddComponent<UISkill>();
        UICharacterStatistics statistics = cam.AddComponent<UICharacterStatistics>();
        UIPlayerRecord record = cam.AddComponent<UIPlayerRecord>();
        UIItemBag bag = cam.AddComponent<UIItemBag>();
        UIShop shop = cam.AddComponent<UIShop>();
        UIQuestMenu quest = cam.AddComponent<UIQuestMenu>();
        UISetting setting = cam.AddComponent<UISetting>();
        setting.isShowExit = true;
        UIDialog dialog = cam.AddComponent<UIDialog>();
        UIColorPanel color = cam.AddComponent<UIColorPanel>();
        UIItemUpgrade upgrade = cam.AddComponent<UIItemUpgrade>();
        UITutorial tutorial = cam.AddComponent<UITutorial>();
        SizeTutorial(tutorial);
        cam.AddComponent<UIAppPurchase>();
        // The pages start disabled: the code enables each one as it shows it (UIMenu.show, UIInventory.activateSubMenu,
        // Game.showTutorial), so a page's Start runs when it is first shown, after the player exists.
        foreach (UIMenu page in cam.GetComponents<UIMenu>()) if (page != status) page.enabled = false;

        // Tab order: inventory, skill, quest, setting.
        status.subMenu = new UIMenu[] { inventory, skill, quest, setting };
        status.UIItemBagClass = bag;
        status.UIColorPanelClass = color;
        status.UICharacterClass = statistics;

        inventory.MainUIClass = status;
        inventory.statusMenuClass = statistics;
        inventory.playerRecordClass = record;
        inventory.shopClass = shop;
        inventory.itemBagClass = bag;
        inventory.colorPanelClass = color;
        inventory.uiItemUpgrade = upgrade;
        inventory.tutorialClass = tutorial;

        skill.dialogClass = dialog;
        statistics.invClass = inventory;
        statistics.dialogClass = dialog;
        record.invClass = inventory;
        bag.invClass = inventory;
        bag.dialogClass = dialog;
        shop.invClass = inventory;
        shop.uiItemClass = bag;
        quest.MainUIClass = status;
        dialog.invClass = inventory;
        dialog.chrClass = status;
        color.uiInvClass = inventory;
        color.dialogClass = dialog;
        upgrade.invClass = inventory;
        upgrade.dialogClass = dialog;

        UIMainGame hud = GameObject.FindWithTag("MainCamera").GetComponent<UIMainGame>();
        hud.CharStatusCam = cam;
    }

    /// <summary>The tutorial pages index these art arrays: in-game steps 0-13, inventory 0-15, skill 0-13, shop 0-7,
    /// upgrade 0-5, journal 0-8.</summary>
    static void SizeTutorial(UITutorial t)
    {
        t.Tex_Tut_InGame = new Texture[14];
        t.Tex_Tut_Inventory = new Texture[16];
        t.Tex_Tut_Skill = new Texture[14];
        t.Tex_Tut_Shop = new Texture[8];
        t.Tex_Tut_Upgrade = new Texture[6];
        t.Tex_Tut_Journal = new Texture[9];
    }

    static GameObject Area(string name, string tag, Vector3 pos, float radius)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = pos;
        SphereCollider area = go.AddComponent<SphereCollider>();
        area.radius = radius;
        area.isTrigger = true;
        return go;
    }

    static GameObject Solid(string name, string tag, Vector3 pos, Vector3 size)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = pos;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = new Vector3(0f, size.y / 2f, 0f);
        return go;
    }

    static void BuildStageObjects(StageRes.Stage_INFO info, Vector3 p)
    {
        // The check point is where the stage starts, so its save and shop are there from the first frame.
        GameObject cp = Area("CheckPoint", "CheckPoint", p, 3f);
        cp.AddComponent<CheckPoint>().haveShop = true;

        // The spawn point's area reaches the start position, so its enemy comes as the stage begins.
        GameObject sp = Area(SPAWN_ID.ToString(), GlobalRes.TAG_RESPAWN, p + new Vector3(0f, 0f, 12f), 15f);
        SpawnPoint spawn = sp.AddComponent<SpawnPoint>();
        spawn.SpwanID = SPAWN_ID;
        spawn.enemy = new GameObject[] { EnemyPrefab(1) };
        spawn.myRadius = 3f;
        spawn.mySpawnDuration = 10f;
        spawn.numOfEnemy = 1;
        // Stage 1 starts with the tutorial: its enemy comes only when the event table asks for it, on the point itself.
        if (info.myID == 1)
        {
            spawn.mySpawnDuration = -1f;
            spawn.myRadius = 0f;
        }

        // The second spawn point lies away from the start, the check point and the quest path: its enemies come when
        // the player walks there.
        EnemySpawnPoint(SECOND_SPAWN_ID, p + new Vector3(30f, 0f, 0f), SECOND_SPAWN_ENEMIES[info.myID - 1]);
        if (info.myID == AGENT_STAGE) EnemySpawnPoint(AGENT_SPAWN_ID, p + AGENT_SPAWN_OFFSET, new int[] { 28 });

        Area("Trigger" + TRIGGER_ID, TriggerManager.TAG_TRIGGER, p + new Vector3(0f, 0f, -12f), 3f)
            .AddComponent<Trigger>().myTriggerID = TRIGGER_ID;

        GameObject gen = new GameObject("ChestGenerater");
        gen.tag = "ChestGen";
        gen.transform.position = p + new Vector3(7f, 0f, 0f);
        ChestGenerater chest = gen.AddComponent<ChestGenerater>();
        chest.chanceForNormal = 60;
        chest.chanceForSilver = 30;
        chest.chanceForGold = 10;
        chest.moneyChance = 30;
        chest.myNormalPackageId = chest.mySilverPackageId = chest.myGoldPackageId = 1;
        chest.myDropItemStage = info.myID;
        chest.myDropItemID = 1;
        chest.myWeaponMaxLevel = 1;

        // A switch and the door it opens.
        GameObject door = Solid("Door", "Untagged", p + new Vector3(-7f, 0f, 4f), new Vector3(4f, 4f, 1f));
        door.AddComponent<Animation>();
        door.AddComponent<DoorAction>();
        GameObject sw = Area("DoorSwitch", "Untagged", p + new Vector3(-7f, 0f, 0f), 2f);
        sw.AddComponent<Animation>().clips = new AnimationClip[] { (AnimationClip)Resources.Load("Animation/door/props032-on") };
        Door doorSwitch = sw.AddComponent<Door>();
        doorSwitch.MyDoor = door;
        doorSwitch.switchDoorFunction = 0;
        doorSwitch.myDropItemStage = info.myID;
        doorSwitch.myDropItemID = 2;

        GameObject props = Solid("Props", GlobalRes.TAG_PROPS, p + new Vector3(4f, 0f, -5f), Vector3.one);
        props.layer = LAYER_PROPS;
        props.AddComponent<Animation>();
        PropsExplode barrel = props.AddComponent<PropsExplode>();
        barrel.myMaxHP = 3;
        barrel.myEffectPrefab = Resources.Load("GameObject/fx/eff-energy-rocket-explode-2") as GameObject;

        GameObject obstacle = Solid("Obstacle", "Obstacle", p + new Vector3(-4f, 0f, -5f), new Vector3(2f, 2f, 2f));
        obstacle.AddComponent<Animation>();
        obstacle.AddComponent<Obstacle>();

        if (info.myID == 1) BuildTutorialObjects(info, p);
    }

    /// <summary>Stage 1's tutorial (xml/1-1/Event): the supply chest that gives the starter weapon (loot pack 4),
    /// trigger 2 around it, and trigger 12 on the check point, where the save step points.</summary>
    static void BuildTutorialObjects(StageRes.Stage_INFO info, Vector3 p)
    {
        Vector3 at = p + new Vector3(4f, 0f, 4f);
        GameObject box = Area("TutorChest", "Untagged", at, 0.8f);
        // The opening clip's event (enableOpen) drops the loot.
        box.AddComponent<Animation>().clips = new AnimationClip[] { Resources.Load("Animation/chest/Chest-open1") as AnimationClip };
        TutorChest chest = box.AddComponent<TutorChest>();
        chest.packageID = 4;
        chest.moneyChance = 0;
        chest.myDropItemStage = info.myID;
        chest.myDropItemID = 3;

        Area("Trigger2", TriggerManager.TAG_TRIGGER, at, 3f).AddComponent<Trigger>().myTriggerID = 2;
        Area("Trigger12", TriggerManager.TAG_TRIGGER, p, 3f).AddComponent<Trigger>().myTriggerID = 12;
    }

    /// <summary>A spawn point of these enemies (picked at random, as many at once as there are ids) that come when the
    /// player walks into its area.</summary>
    static void EnemySpawnPoint(int id, Vector3 at, int[] ids)
    {
        SpawnPoint spawn = Area(id.ToString(), GlobalRes.TAG_RESPAWN, at, 12f).AddComponent<SpawnPoint>();
        spawn.SpwanID = id;
        spawn.enemy = new GameObject[ids.Length];
        for (int i = 0; i < ids.Length; i++) spawn.enemy[i] = EnemyPrefab(ids[i]);
        spawn.myRadius = 3f;
        spawn.mySpawnDuration = 3f;
        spawn.numOfEnemy = ids.Length;
    }

    static GameObject EnemyPrefab(int enemyID)
    {
        EnemyRes.Enemy_INFO e = EnemyRes.getInstance() == null ? null : EnemyRes.getInstance().getEnemyInfo(enemyID);
        GameObject prefab = e == null ? null : Resources.Load("GameObject/Enemy/" + e.myModelName) as GameObject;
        if (prefab == null) Debug.LogError("Scene table: no enemy prefab for enemy " + enemyID);
        return prefab;
    }

    /// <summary>Stage 9's room manager: seven props per room and the room door, as Stage09manager.Start hides and
    /// opens them.</summary>
    static void BuildStage09Manager(Vector3 p)
    {
        GameObject go = new GameObject("Stage09Manager");
        go.transform.position = p;
        Stage09manager manager = go.AddComponent<Stage09manager>();
        manager.PropsRoomA = RoomProps("A", p);
        manager.PropsRoomB = RoomProps("B", p);
        manager.PropsRoomC = RoomProps("C", p);
        GameObject door = Solid("RoomDoor", "Untagged", p + new Vector3(0f, 0f, 20f), new Vector3(4f, 4f, 1f));
        door.AddComponent<Animation>();
        manager.door = new GameObject[] { door };
    }

    /// <summary>Stage 2-3's boss crystals report to this manager; one crystal links it, beside the boss's spawn point
    /// (within the boss's home range). Its broken crystals give the boss the rage status (xml/StatusAttack id 73), in
    /// which alone the boss can die.</summary>
    static void BuildStage06PropsManager(Vector3 p)
    {
        GameObject go = new GameObject("Stage06PropsManager");
        go.transform.position = p;
        Stage06PropsManager manager = go.AddComponent<Stage06PropsManager>();
        manager.bossSpawnPointID = SECOND_SPAWN_ID;
        manager.myStatusID = 73;
        GameObject crystal = Solid("Crystal", "Obstacle", p + new Vector3(30f, 0f, -8f), new Vector3(2f, 3f, 2f));
        crystal.AddComponent<Animation>();
        crystal.AddComponent<Stage2_3_Boss_crystal>().myStagePropsManager = go;
    }

    static GameObject[] RoomProps(string room, Vector3 p)
    {
        GameObject[] list = new GameObject[7];
        for (int i = 0; i < list.Length; i++)
            list[i] = Solid("PropsRoom" + room + i, "Untagged", p + new Vector3(-20f, 0f, 4f * i), Vector3.one);
        return list;
    }
}
