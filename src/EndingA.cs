/*
 * Shows one invisible full-screen button during the ending; a click or tap anywhere sends the game
 * back to the title scene.
 */
using UnityEngine;

public class EndingA : MonoBehaviour
{
    Rect myRect_Test;
    public GUIStyle btn_button;

    // Use this for initialization
    void Start()
    {
        // Restores normal speed, whatever time scale an earlier scene left behind.
        Time.timeScale = 1;

        myRect_Test  = new Rect(0, 0, Screen.width, Screen.height);
    }

    void OnGUI()
    {
     

        GUI.BeginGroup(myRect_Test);

        if (GUI.Button(myRect_Test, string.Empty, btn_button))
        {
            FinishEnding();
        }

        GUI.EndGroup();
    }

    public void FinishEnding()
    {
        SceneManager.getInstance().loadScene(SceneManager.SCENE_GAME_TITLE);
    }
}
