using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the Menu/Loading prefab: loads the scene that a menu button put in Constants.scenetoload.
/// </summary>
public class Loading : MonoBehaviour {

	void Start () 
	{
		SceneManager.LoadScene(Constants.scenetoload);
	}
}
