/*
 * Loads a scene and first saves the current scene's name in a static field, which holds MapScene
 * before any load.
 */
using UnityEngine;

public class KpLevelLoader : MonoBehaviour
{
	// 떠나온 씬, 처음에는 맵
	public static string prev_scene_name = "MapScene";

	public void LoadLevel(string scene_name)
	{
		prev_scene_name = Application.loadedLevelName;
		Application.LoadLevel(scene_name);
	}
}
