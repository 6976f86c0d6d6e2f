/*
 * Counts down the current level's time limit, shows it on a UILabel as minutes:seconds:hundredths,
 * and ends the game when it runs out. Start picks the limit for the stored mode and level. Update
 * writes the remaining seconds to Constants.GameStartTime, which RatingManager uses for star
 * grading.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	private float minutes;
	private float seconds;
	private float fraction;
	private float animationTimeFator;
	private bool isTimeUp;
	private int currentLevelTime;
	public GameObject timerLabel;
	private UILabel timerText;

	void Start () 
	{
		isTimeUp = false;
		animationTimeFator = 0f;

		// When "GameMode" is absent, this first check already matches, so the later defaults are
		// never reached.
		if(PlayerPrefs.GetInt("GameMode",0) == 0)
		{
			currentLevelTime = Constants.timePerLevelGM0[PlayerPrefs.GetInt("CurrentLevelGM0",0)-1];
			timerText = timerLabel.GetComponent<UILabel>();
		}
		else if(PlayerPrefs.GetInt("GameMode",1) == 1)
		{

			currentLevelTime = Constants.timePerLevelGM1[PlayerPrefs.GetInt("CurrentLevelGM1",0)-1];
			timerText = timerLabel.GetComponent<UILabel>();
		}
		else if(PlayerPrefs.GetInt("GameMode",2) == 2)
		{

			currentLevelTime = Constants.timePerLevelGM2[PlayerPrefs.GetInt("CurrentLevelGM2",0)-1];
			timerText = timerLabel.GetComponent<UILabel>();
		}
		else if(PlayerPrefs.GetInt("GameMode",3) == 3)
		{
			currentLevelTime = Constants.timePerLevelGM3[PlayerPrefs.GetInt("CurrentLevelGM3",0)-1];
			timerText = timerLabel.GetComponent<UILabel>();
		}
	}

	 void FixedUpdate () 
	 {
		
	}

	 void Update()
	{
		if(!Constants.isGameOver && !Constants.isParkingComplete && !Constants.isGamePause && !isTimeUp)
		{	CountDown();

			if (Constants.GameStartTime < 1)
			{
				GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("GameOver");
                string time = string.Format("{0:00}:{1:00}:{2:00}", 0, 0, 0);
				timerLabel.GetComponent<UILabel>().text = time;
					
				// Setting isTimeUp stops the countdown, so GameOver is sent only once.
				isTimeUp = true;
				Constants.gameOverReason = 0;
			}
		}
	}

	void CountDown()
	{
		// Example: a limit of 60 with 12.345 seconds elapsed gives 47.655, shown as 00:47:65.
		Constants.GameStartTime = Mathf.Abs(Time.timeSinceLevelLoad - currentLevelTime);

        minutes = Mathf.FloorToInt(Constants.GameStartTime / 60);
        seconds = Mathf.FloorToInt(Constants.GameStartTime % 60);
        fraction = Mathf.FloorToInt((Constants.GameStartTime * 100) % 100);

        timerText.text = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);

	}
}
