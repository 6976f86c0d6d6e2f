/*
 * Handles the buttons of the pause, level-complete, game-over and rate-us menus, dispatching on
 * the GameObject's name. Start does set-up for two buttons as soon as their menu appears. OnClick
 * then routes each button to resuming play, restarting, the scene-0 route, advancing a level, or
 * answering the rate prompt. Every scene change resets Time.timeScale, removes the open menu, sets
 * Constants.scenetoload and then instantiates the "Menu/Loading" prefab from Resources.
 */
using UnityEngine;

public class SubMenuListener : MonoBehaviour {

	void Start () 
	{
		if (gameObject.name == "NextButton") 
		{
			int currentGameMode = PlayerPrefs.GetInt("GameMode",0);
			// This runs when the Next button is created, not when it is clicked. If the mode's
			// unlocked count is below the current level, it is raised by one. Example: unlocked 3
			// with current level 4 becomes 4, while unlocked 4 stays 4.
			if (PlayerPrefs.GetInt("UnlockedLevelsGM"+currentGameMode,0) < PlayerPrefs.GetInt("CurrentLevelGM"+currentGameMode,0))
			{			
				PlayerPrefs.SetInt("UnlockedLevelsGM"+currentGameMode, PlayerPrefs.GetInt("UnlockedLevelsGM"+currentGameMode,0)+1);
			}
				
		}

		if (gameObject.name == "RestartButton") 
		{
			// Tells the GameManager to hide its content while this menu is up. The Resume path
			// sends the matching ShowEveryThing.
			GameObject.FindGameObjectWithTag("GameManager").gameObject.SendMessage("HideEveryThing");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnClick ()
	{
		switch (gameObject.name) 
		{	
		case "ResumeButton":
			// Resuming needs both steps: clearing the pause flag, which Timer checks, and setting
			// timeScale back to 1.
			Constants.isGamePause = false;
			Time.timeScale = 1;
			Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
			GameObject.FindGameObjectWithTag("GameManager").gameObject.SendMessage("ShowEveryThing");
			Resources.UnloadUnusedAssets();
			if(Application.platform == RuntimePlatform.Android)
			{
				AdsManager.LoadInstertitialsAds();
			}
			break;
		case "RestartButton":
		    // Restart, menu and next each show a video ad before the scene change starts.
		    ShowAds();
			RestartGame();

			break;

		case "MenuButton":
			ShowAds();
			InitializeMainMenu();
			break;

		case "NextButton":
		    ShowAds();
		    LoadNextLevel();
			break;

		case "LikeButton":
			Like();
			break;

		case "DisLikeButton":
			DisLike();
			break;
		}
		
	}

	void Like()
	{
		     Application.OpenURL("market://details?id=com.example.racegame");
		     // Like and dislike write the same "RateUsStatus" value, and both then destroy the
		     // rate-us menu.
		     PlayerPrefs.SetInt("RateUsStatus",10);
		     Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);
	}

	void DisLike()
	{
		    PlayerPrefs.SetInt("RateUsStatus",10);
		    Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);
	}

	 void RestartGame()
	    {
	        Constants.isGamePause = false;
		    Time.timeScale = 1;
		    // Only the first menu found is destroyed, checked in the order pause, level complete,
		    // game over. Only the game-over branch logs the current level to Flurry.
		    if(GameObject.FindGameObjectWithTag("PauseMenu") != null)
			{  
				Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
			}  
			else if(GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null)
			{  
				Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);

			}
			else if(GameObject.FindGameObjectWithTag("GameOverMenu") != null)
			{
				Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
				Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent(" Level " + PlayerPrefs.GetInt("CurrentLevelGM"+PlayerPrefs.GetInt("GameMode",0),0));
			}


		    // Game mode n reloads scene n + 1, the same mapping LoadNextLevel uses, so mode 0
		    // reloads scene 1. The value is assigned before the loading prefab is instantiated.
		    Constants.scenetoload = PlayerPrefs.GetInt("GameMode",0)+1;
		    Instantiate(Resources.Load("Menu/Loading"));
	        Resources.UnloadUnusedAssets();
	    }

	void InitializeMainMenu()
	    {
		    Constants.isGamePause = false;
		    Time.timeScale = 1;
	        if(GameObject.FindGameObjectWithTag("PauseMenu") != null)
			{  
				Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
			}  
			else if(GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null)
			{  
				Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);

			}
			else if(GameObject.FindGameObjectWithTag("GameOverMenu") != null)
			{
				Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
			}
			
			Resources.UnloadUnusedAssets();
			// This route always targets scene index 0, whatever the current mode.
			Constants.scenetoload = 0;
		    Instantiate(Resources.Load("Menu/Loading"));
	    
	    }

   void LoadNextLevel()
    {  
        Time.timeScale = 1;

         if(GameObject.FindGameObjectWithTag("PauseMenu") != null)
			{  
				Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
			}  
			else if(GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null)
			{  
				Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);

			}
			else if(GameObject.FindGameObjectWithTag("GameOverMenu") != null)
			{
				Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
			}

		Resources.UnloadUnusedAssets();

        // Each mode advances its own level counter and wraps to level 1 after its last level:
        // above 30 in mode 0 and above 15 in modes 1 to 3. Example: mode 1 at level 15 becomes 16,
        // which is then reset to 1. A mode outside 0 to 3 destroys the menu but loads nothing.
        if(PlayerPrefs.GetInt("GameMode",0) == 0)
        {
            PlayerPrefs.SetInt("CurrentLevelGM0",PlayerPrefs.GetInt("CurrentLevelGM0",0)+1);
	        if(PlayerPrefs.GetInt("CurrentLevelGM0",0) > 30)
	        {
	            PlayerPrefs.SetInt("CurrentLevelGM0",1);
	        }
        Constants.scenetoload = 1;
        Instantiate(Resources.Load("Menu/Loading"));

        }
        else if(PlayerPrefs.GetInt("GameMode",0) == 1)
        {
            PlayerPrefs.SetInt("CurrentLevelGM1",PlayerPrefs.GetInt("CurrentLevelGM1",0)+1);
	        if(PlayerPrefs.GetInt("CurrentLevelGM1",0) > 15)
	        {
	            PlayerPrefs.SetInt("CurrentLevelGM1",1);
	        }
	        Constants.scenetoload = 2;
	        Instantiate(Resources.Load("Menu/Loading"));
        
        }
        else if(PlayerPrefs.GetInt("GameMode",0) == 2)
        {
            PlayerPrefs.SetInt("CurrentLevelGM2",PlayerPrefs.GetInt("CurrentLevelGM2",0)+1);
	        if(PlayerPrefs.GetInt("CurrentLevelGM2",0) > 15)
	        {
	            PlayerPrefs.SetInt("CurrentLevelGM2",1);
	        }
            Constants.scenetoload = 3;
            Instantiate(Resources.Load("Menu/Loading"));
        }
        else if(PlayerPrefs.GetInt("GameMode",0) == 3)
        {
            PlayerPrefs.SetInt("CurrentLevelGM3",PlayerPrefs.GetInt("CurrentLevelGM3",0)+1);
	        if(PlayerPrefs.GetInt("CurrentLevelGM3",0) > 15)
	        {
	            PlayerPrefs.SetInt("CurrentLevelGM3",1);
	        }
            Constants.scenetoload = 4;
            Instantiate(Resources.Load("Menu/Loading"));
        }
    }

    void ShowAds()
    {
    	AdsManager.ShowVideoAds();
    }
}
