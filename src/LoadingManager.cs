using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the loading panel; callers switch the panel on, then ask it for the next scene.
/// </summary>
public class LoadingManager : MonoBehaviour {

	public static LoadingManager instance;

	void Awake () {
		instance = this;
	}

	public void LoadLevel (string sceneName) {
		SceneManager.LoadSceneAsync (sceneName);
	}
}
