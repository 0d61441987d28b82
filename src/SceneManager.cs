using UnityEngine;

/// <summary>
/// Loads scenes by index. Scene 0 is the title, stages are SCENE_GAME_START + sceneID - 1 (1..9),
/// 10 is the game select menu and 12 the loader.
/// </summary>
public class SceneManager : MonoBehaviour
{
	private static SceneManager _instance;

	public const int SCENE_GAME_TITLE = 0;
	public const int SCENE_GAME_START = 1;
	public const int SCENE_ENDING_A = 13;

	void Awake()
	{
		_instance = this;
	}

	public static SceneManager getInstance()
	{
		return _instance;
	}

	/// <summary>
	/// Starts loading the scene; while the loading screen is up, it gets the operation and ends
	/// itself once the operation is done.
	/// </summary>
	public void loadScene(int sceneID)
	{
		AsyncOperation asyn = Application.LoadLevelAsync(sceneID);
		// Only a shown loading screen polls the operation, so only then is it handed over.
		if (UIInterface.getInstance() != null && UIInterface.getInstance().isLoading())
		{
			UIInterface.getInstance().setLoadProgress(asyn);
		}
	}
}
