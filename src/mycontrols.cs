/*
 * Marks a level cleared or failed through shared Constants flags, then after half a second
 * instantiates the matching menu prefab loaded from Resources.
 */
using UnityEngine;

public class mycontrols : MonoBehaviour {

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
	
	public void GameComplete2d()
	{
		Constants.isParkingComplete = true;
		// Invoke finds the method by its name string, so renaming LoadClearMenu or LoadFailMenu
		// stops the menu from appearing without a compile error.
		Invoke ("LoadClearMenu", 0.5f);
	}
	
	public void GameOver()
	{
		// The flag lets only the first GameOver call schedule the failed menu.
		if(! Constants.isGameOver)
		{
			Constants.isGameOver = true;			
			Invoke ("LoadFailMenu", 0.5f);
		}
	}
	
	void LoadFailMenu()
	{
		Instantiate (Resources.Load ("Menu/LevelFailedMenu"));
	}
	
	void LoadClearMenu()
	{
		Instantiate (Resources.Load ("Menu/LevelClearMenu"));
	}
}
