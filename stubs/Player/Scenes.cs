// Stand-in for the Unity player of this game: the scene table. For each scene index the code loads, it builds the
// root objects that scene holds, with the scripts the code finds on them and the links between them; no geometry,
// no art (null art fields get the engine stand-in's blank placeholders). Stage scenes are in StageScenes.cs.
using UnityEngine;

public static class StandInScenes
{
    /// <summary>Scene 11: what Game.PassStage loads, in menu mode, after the last stage.</summary>
    public const int SCENE_AFTER_LAST_STAGE = 11;
    public const int SCENE_MENU = 10;
    public const int SCENE_LOADING = 12;

    public static void Build(int index)
    {
        switch (index)
        {
            case SceneManager.SCENE_GAME_TITLE:
                // s_bootstrap first: its Awake makes the managers UITitleScreen's Awake uses.
                new GameObject("Bootstrap").AddComponent<s_bootstrap>();
                new GameObject("TitleScreen").AddComponent<UITitleScreen>();
                break;
            case SCENE_LOADING:
                new GameObject("Reload").AddComponent<UIReload>();
                break;
            case SCENE_MENU:
                BuildGameSelect();
                break;
            case SCENE_AFTER_LAST_STAGE:
                // After the last stage's clear screen: the ending screen, a tap returns to the title.
                new GameObject("Ending").AddComponent<EndingA>();
                break;
            case SceneManager.SCENE_ENDING_A:
                GameObject ending = new GameObject("EndingA");
                ending.AddComponent<Animation>().clips = new AnimationClip[] { (AnimationClip)Resources.Load("Animation/ending/EndingA") };
                ending.AddComponent<UIEndingA>();
                ending.AddComponent<EndingA>();
                break;
            default:
                if (!StandInStageScenes.Build(index))
                    Debug.Log("Scene " + index + " has no objects in the scene table");
                break;
        }
    }

    /// <summary>Scene 10: the game select menu with its settings and stage select pages and the two menu models.</summary>
    static void BuildGameSelect()
    {
        GameObject menu = new GameObject("GameSelect");
        UIGameSelect select = menu.AddComponent<UIGameSelect>();
        select.uiSetMenu = menu.AddComponent<UISetting>();
        select.uiSetMenu.isShowExit = false;
        select.uiStageSelect = menu.AddComponent<UIStageSelect>();
        // Index = class id - 1: pioneer (male) then survivor (female).
        select.myUIChar[0] = MenuModel("male_Menu", new Vector3(-0.5f, 0f, 4f));
        select.myUIChar[1] = MenuModel("female_Menu", new Vector3(0.5f, 0f, 4f));
    }

    /// <summary>A menu model: the character prefab (UICharacterModel, Animation, MeleeTrailEffect, bones and hair).</summary>
    static UICharacterModel MenuModel(string name, Vector3 pos)
    {
        GameObject go = (GameObject)Object.Instantiate(Resources.Load("GameObject/Character/" + name), pos, Quaternion.Euler(0f, 180f, 0f));
        go.name = name;
        return go.GetComponent<UICharacterModel>();
    }
}
