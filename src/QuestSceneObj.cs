using UnityEngine;

/// <summary>
/// A scene object (tagged "questObj") that quests and props show or hide. Hiding switches off its
/// renderers and colliders but keeps it active, so it can still be found by tag.
/// </summary>
public class QuestSceneObj : MonoBehaviour
{
	public void setThisEnable(bool flag)
	{
		Renderer[] renders = gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer render in renders)
		{
			render.enabled = flag;
		}

		Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
		foreach (Collider collider in colliders)
		{
			collider.enabled = flag;
		}
	}
}
