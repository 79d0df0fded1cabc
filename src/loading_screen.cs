using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On loading_obj: loads a scene, or the active one again.
/// </summary>
public class loading_screen : MonoBehaviour {

	public void start_loading(string scene){
		SceneManager.LoadScene(scene);
	}

	public void start_loading_loaded(){
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}
