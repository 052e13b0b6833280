using UnityEngine;


public class MenuButtonController : MonoBehaviour {

	/// <summary>
	/// Resets timeScale to 1, because pausing sets it to 0.
	/// </summary>
	public void OnClick () {
		Time.timeScale = 1f;
		LoadScene("MenuScreen");
	}
	
	void LoadScene (string sceneName) {
		SceneTools.LoadScene(sceneName);
	}
}
