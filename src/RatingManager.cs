/*
 * Scores a finished level with zero to three stars and shows them, for whichever of four game
 * modes is stored in PlayerPrefs under "GameMode". Everything happens once in Start. On an object
 * whose name contains "LevelClearMenu", it grades the time left on the clock against the level's
 * time limit and switches on the earned star images. On any other object, it records zero stars
 * and hides one of two tagged objects, depending on Constants.gameOverReason. In both cases the
 * mode's star array in Constants is then written back through MyPlayerPrefs.SaveIntArray.
 */
using UnityEngine;

public class RatingManager : MonoBehaviour 
{
	/// <summary>
	/// Star images in ascending order. They are only switched on here, never off, so they need to
	/// start inactive. Up to three entries are indexed, so a three-star clear needs at least three
	/// elements.
	/// </summary>
	public GameObject[] stars;
	/// <summary>
	/// Time remaining as a percentage of the level's limit. It is only set on the level-clear path.
	/// </summary>
	private float finishTimePercentage;
	/// <summary>
	/// Zero-based index into the mode's star array, derived from the 1-based level number stored in
	/// PlayerPrefs.
	/// </summary>
	private int currentLevel;

	// Use this for initialization
	void Start () 
	{
	    // The four cases differ only in which PlayerPrefs level key, Constants time and star
	    // arrays, and save key they use. A change to the grading has to be repeated in all four. A
	    // mode outside 0 to 3 falls to default and saves nothing.
	    switch(PlayerPrefs.GetInt("GameMode",0))
	    {
	        case 0:
	        
	            // Level 1 maps to index 0 and level 5 to index 4.
	            currentLevel = PlayerPrefs.GetInt("CurrentLevelGM0",0)-1;
	            if(gameObject.name.Contains("LevelClearMenu"))
			    {	
			        // Timer keeps Constants.GameStartTime at the seconds still left on the
			        // countdown, so this is the share of the limit left unused. Example: a
			        // 100-second level cleared with 65 seconds left gives 65, which is above 60
			        // and earns three stars. With 45 seconds left it gives 45 and one star.
			        finishTimePercentage = (Constants.GameStartTime/Constants.timePerLevelGM0[PlayerPrefs.GetInt("CurrentLevelGM0")-1])*100;
			        // The thresholds are strict, so exactly 60 gives two stars and exactly 50
			        // gives one. The final else also stores one, so every clear keeps at least one
			        // star.
			        if(finishTimePercentage > 60)
			        {Constants.starsPerLevelGM0[currentLevel] = 3;}
			        else if(finishTimePercentage > 50)
			        {Constants.starsPerLevelGM0[currentLevel] = 2;}
			        else if(finishTimePercentage > 40)
			        {Constants.starsPerLevelGM0[currentLevel] = 1;}
			        else
			        {Constants.starsPerLevelGM0[currentLevel] = 1;}
			        // The three checks are cumulative rather than exclusive, so a two-star result
			        // switches on both stars[0] and stars[1].
			        if(Constants.starsPerLevelGM0[currentLevel] > 0)
			        {
	
			            stars[0].gameObject.SetActive(true);
			            
			        }
			        if(Constants.starsPerLevelGM0[currentLevel] > 1)
			        {
			            stars[1].gameObject.SetActive(true);

			        }
			       if(Constants.starsPerLevelGM0[currentLevel] > 2)
			        {
			            stars[2].gameObject.SetActive(true);

			        }                               
			    }
			    else
			    {
	
			        // A failed level stores zero, replacing whatever count that level held before.
			        Constants.starsPerLevelGM0[currentLevel] = 0;   
			         // Timer sets gameOverReason to 0 when the clock runs out, so that path
			         // deactivates the object tagged "Accident", while reason 1 deactivates
			         // "TimeOut". Any other value leaves both visible. FindGameObjectWithTag only
			         // finds active objects, so the tagged object has to be active when this runs.
			         if(Constants.gameOverReason == 0)
			        {
			            GameObject.FindGameObjectWithTag("Accident").SetActive(false);
			        }  
			         else if(Constants.gameOverReason == 1)
			        {
			            GameObject.FindGameObjectWithTag("TimeOut").SetActive(false);   
			        }  	        
			    }
			    // Saved on both paths, after the entry for this level has been updated.
			    MyPlayerPrefs.SaveIntArray("starsPerLevelGM0", Constants.starsPerLevelGM0);
            break;
            
            case 1:
	
	            // Same steps as mode 0, using the GM1 level key, time array, star array and save
	            // key.
	            currentLevel = PlayerPrefs.GetInt("CurrentLevelGM1",0)-1;
	            if(gameObject.name.Contains("LevelClearMenu"))
			    {	
			        finishTimePercentage = (Constants.GameStartTime/Constants.timePerLevelGM1[PlayerPrefs.GetInt("CurrentLevelGM1")-1])*100;
			        if(finishTimePercentage > 60)
			        {Constants.starsPerLevelGM1[currentLevel] = 3;}
			        else if(finishTimePercentage > 50)
			        {Constants.starsPerLevelGM1[currentLevel] = 2;}
			        else if(finishTimePercentage > 40)
			        {Constants.starsPerLevelGM1[currentLevel] = 1;}
			        else
			        {Constants.starsPerLevelGM1[currentLevel] = 1;}
			        if(Constants.starsPerLevelGM1[currentLevel] > 0)
			        {
	
			            stars[0].gameObject.SetActive(true);
			            
			        }
			        if(Constants.starsPerLevelGM1[currentLevel] > 1)
			        {
			            stars[1].gameObject.SetActive(true);

			        }
			       if(Constants.starsPerLevelGM1[currentLevel] > 2)
			        {
			            stars[2].gameObject.SetActive(true);

			        }                               
			    }
			    else
			    {
			        Constants.starsPerLevelGM1[currentLevel] = 0;   
			            
			         if(Constants.gameOverReason == 0)
			        {
			            GameObject.FindGameObjectWithTag("Accident").SetActive(false);
			        }  
			         else if(Constants.gameOverReason == 1)
			        {
			            GameObject.FindGameObjectWithTag("TimeOut").SetActive(false);   
			        }  	        
			    }
			    MyPlayerPrefs.SaveIntArray("starsPerLevelGM1", Constants.starsPerLevelGM1);
            break;
            
            case 2:
	
	            // Same steps as mode 0, using the GM2 keys and arrays.
	            currentLevel = PlayerPrefs.GetInt("CurrentLevelGM2",0)-1;
	            if(gameObject.name.Contains("LevelClearMenu"))
			    {	
			        finishTimePercentage = (Constants.GameStartTime/Constants.timePerLevelGM2[PlayerPrefs.GetInt("CurrentLevelGM2")-1])*100;
			        if(finishTimePercentage > 60)
			        {Constants.starsPerLevelGM2[currentLevel] = 3;}
			        else if(finishTimePercentage > 50)
			        {Constants.starsPerLevelGM2[currentLevel] = 2;}
			        else if(finishTimePercentage > 40)
			        {Constants.starsPerLevelGM2[currentLevel] = 1;}
			        else
			        {Constants.starsPerLevelGM2[currentLevel] = 1;}
			        if(Constants.starsPerLevelGM2[currentLevel] > 0)
			        {
	
			            stars[0].gameObject.SetActive(true);
			            
			        }
			        if(Constants.starsPerLevelGM2[currentLevel] > 1)
			        {
			            stars[1].gameObject.SetActive(true);

			        }
			       if(Constants.starsPerLevelGM2[currentLevel] > 2)
			        {
			            stars[2].gameObject.SetActive(true);
  
			        }                               
			    }
			    else
			    {

			        Constants.starsPerLevelGM2[currentLevel] = 0;   
			            
			         if(Constants.gameOverReason == 0)
			        {
			            GameObject.FindGameObjectWithTag("Accident").SetActive(false);
			        }  
			         else if(Constants.gameOverReason == 1)
			        {
			            GameObject.FindGameObjectWithTag("TimeOut").SetActive(false);   
			        }  	        
			    }
			    MyPlayerPrefs.SaveIntArray("starsPerLevelGM2", Constants.starsPerLevelGM2);
            break;
            
            case 3:
 
	            // Same steps as mode 0, using the GM3 keys and arrays.
	            currentLevel = PlayerPrefs.GetInt("CurrentLevelGM3",0)-1;
	            if(gameObject.name.Contains("LevelClearMenu"))
			    {	
			        finishTimePercentage = (Constants.GameStartTime/Constants.timePerLevelGM3[PlayerPrefs.GetInt("CurrentLevelGM3")-1])*100;
			        if(finishTimePercentage > 60)
			        {Constants.starsPerLevelGM3[currentLevel] = 3;}
			        else if(finishTimePercentage > 50)
			        {Constants.starsPerLevelGM3[currentLevel] = 2;}
			        else if(finishTimePercentage > 40)
			        {Constants.starsPerLevelGM3[currentLevel] = 1;}
			        else
			        {Constants.starsPerLevelGM3[currentLevel] = 1;}
			        if(Constants.starsPerLevelGM3[currentLevel] > 0)
			        {
	
			            stars[0].gameObject.SetActive(true);
			            
			        }
			        if(Constants.starsPerLevelGM3[currentLevel] > 1)
			        {
			            stars[1].gameObject.SetActive(true);

			        }
			       if(Constants.starsPerLevelGM3[currentLevel] > 2)
			        {
			            stars[2].gameObject.SetActive(true);

			        }                               
			    }
			    else
			    {

			        Constants.starsPerLevelGM3[currentLevel] = 0;   
			            
			         if(Constants.gameOverReason == 0)
			        {
			            GameObject.FindGameObjectWithTag("Accident").SetActive(false);
			        }  
			         else if(Constants.gameOverReason == 1)
			        {
			            GameObject.FindGameObjectWithTag("TimeOut").SetActive(false);   
			        }  	        
			    }
			    MyPlayerPrefs.SaveIntArray("starsPerLevelGM3", Constants.starsPerLevelGM3);
            break;

            default:
            break;
	        
	    }

	}
}
