/*
 * Sets up and runs a driving level in Unity. It reads saved PlayerPrefs values to choose the level
 * prefab and the starting vehicle, places that vehicle, and resets the shared static state in
 * Constants. Later it swaps the player between vehicles and carries the old position and velocity
 * across. Awake loads the level prefab and, in mode 3, gathers and hides the bike and boat control
 * HUD objects; Start then relies on that level being present to find the HudMenu, Player and
 * startpos objects. GameMode chooses which branch most methods take, and each mode reads its own
 * CurrentLevelGM counter.
 */
using UnityEngine;
/// <summary>
/// Publishes its results through static fields on Constants (activePlayer, speed and the input and
/// state flags) rather than through members of its own.
/// </summary>
public class GameManager : MonoBehaviour {

    /// <summary>
    /// Found by the MainCamera tag in Start; SwapVehical stops its follow script in modes 0 and 1.
    /// </summary>
    GameObject mainCamera;
    /// <summary>
    /// Object tagged HudMenu, found in Start; HideEveryThing and ShowEveryThing toggle it, so both
    /// need Start to have run first.
    /// </summary>
    GameObject hudMenu;

    /// <summary>
    /// Swap values, written at the start of a swap and read after the old vehicle is deactivated,
    /// so the new vehicle can take over its place and motion.
    /// </summary>
    Vector3 vehicalPosition;
    Vector3 vehicalSpeed;

    /// <summary>
    /// Indexed by Constants.activePlayer, a zero-based index. No code here fills it, so its order
    /// has to match the startingCarPerLevel tables and the 1-based numbers passed to SwapVehical.
    /// In mode 3, entries 0 and 2 are treated as boats and any other as the bike.
    /// </summary>
    public GameObject[] Players;
    /// <summary>
    /// Prefab loaded from Resources in Start and spawned at the old vehicle's position on each
    /// swap.
    /// </summary>
    GameObject Effect;

    private Vector3 bikePos;
    private Vector3 bikebody;
    private Vector3 distance;
    /// <summary>
    /// Filled only in Awake when the mode is 3; Start and HudmenuCheck switch these sets on and
    /// off.
    /// </summary>
    private GameObject[] hudmenubike;
    private GameObject[] hudmenuboat;

      
    

    /// <summary>
    /// Runs before any Start in the scene, so the level prefab exists by the time Start looks up
    /// tagged objects in it.
    /// </summary>
    void Awake()
    {
        // The HUD objects must be collected while they are still active, because Unity's tag
        // search skips inactive objects; keeping the arrays lets Start and HudmenuCheck turn them
        // back on. When no GameMode has been saved, the default of 3 sends this check into the
        // mode-3 branch.
        if (PlayerPrefs.GetInt("GameMode", 3) == 3)
        {
            hudmenubike = GameObject.FindGameObjectsWithTag("bikehandle");
            foreach (GameObject hud in hudmenubike)
            {
                hud.SetActive(false);
            }
            hudmenuboat = GameObject.FindGameObjectsWithTag("boathandle");
            foreach (GameObject hud in hudmenuboat)
            {
                hud.SetActive(false);
            }
        }
        // InitializeCar has an empty body; InitializeLevel is the call that instantiates the level
        // prefab.
        InitializeCar();
        InitializeLevel();
    }
	/// <summary>
	/// Runs after every Awake, so the level prefab and the collected HUD arrays are ready. The
	/// order inside matters: activePlayer must be chosen and its vehicle enabled before
	/// SetPlayerPosition searches for the Player tag.
	/// </summary>
	void Start ()
    {
        
        // Needs an active object tagged HudMenu; if none exists the search returns null and the
        // .gameObject access throws.
        hudMenu = GameObject.FindGameObjectWithTag("HudMenu").gameObject;
        // Resources.Load returns null when no asset exists at that path, and the as cast then
        // leaves Effect null.
        Effect = Resources.Load("FXIce") as GameObject;

      
        // Each mode's saved level is 1-based, and one is subtracted to index its table. For
        // example, CurrentLevelGM0 = 3 reads startingCarPerLevel[2]. A saved or default 0 gives
        // index -1 and throws. Mode 2 has no branch, so activePlayer keeps whatever value it
        // already held.
        if (PlayerPrefs.GetInt("GameMode", 0) == 0)
        {
            Constants.activePlayer = Constants.startingCarPerLevel[PlayerPrefs.GetInt("CurrentLevelGM0",0) - 1];
        }
        else if (PlayerPrefs.GetInt("GameMode", 1) == 1)
        {
            Constants.activePlayer = Constants.startingCarPerLevel3[PlayerPrefs.GetInt("CurrentLevelGM1",0) - 1];
        }
        else if (PlayerPrefs.GetInt("GameMode", 3) == 3)
        {
            Constants.activePlayer = Constants.startingCarPerLevelboat[PlayerPrefs.GetInt("CurrentLevelGM3", 0) - 1];
        }

        // Activates the whole hierarchy from the vehicle's root, because the Players entry can be
        // a child object.
        Players[Constants.activePlayer].transform.root.gameObject.SetActive(true);
        

        // Shows only the control set for the starting vehicle, using the same split as
        // HudmenuCheck: indices 0 and 2 get the boat controls and any other index gets the bike
        // controls.
        if(PlayerPrefs.GetInt("GameMode", 3) == 3)
        {
            if (Constants.activePlayer == 0 || Constants.activePlayer == 2)
            {
                foreach (GameObject hud in hudmenuboat)
                {
                    hud.SetActive(true);
                }
            }
            else
            {
                foreach (GameObject hud in hudmenubike)
                {
                    hud.SetActive(true);
                }
                 
            }
        }
       
        // Constants holds static fields, which outlive a scene reload, so every flag and input is
        // reset here before play. isCameraAnimation is set true and gearInput is set to 1; the
        // other flags and inputs are cleared.
        Constants.isParkingComplete = false;
        Constants.isGameOver = false;
        Constants.isGamePause = false;
        Constants.isCameraAnimation = true;
        Constants.steeringInput = 0;
        Constants.reverseInput = 0;
        Constants.accelerate = false;
        Constants.brake = false;
        Constants.left = false;
        Constants.right = false;
        Constants.leftORright = false;
        Constants.leftSteer = false;
        Constants.rightSteer = false;
        Constants.accelPress = false;
        Constants.brakePress = false;
        Constants.accelInput = 0;
        Constants.gearInput = 1;
        Constants.accelInput = 0;
        Constants.GameStartTime = 0;
        // A new array is made on each load, so health values changed during a previous run do not
        // carry over.
        Constants.healthStatus = new int[4] { 3, 4, 6, 7 };


        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");

        // Places the vehicle enabled above, using positions or the startpos object from the level
        // spawned in Awake; the same call is made again at the end of Start.
        SetPlayerPosition();
        //for on off sound
        
        

        AudioListener.volume = 1f;
        
        // A MusicStatus of 1 mutes all sound by zeroing the global listener volume; any other
        // value leaves the volume at 1.
        if (PlayerPrefs.GetInt("MusicStatus", 0) == 1)
        {
            AudioListener.volume = 0f;
        }
        
        
        // Only modes 0 and 1 can open the rate prompt.
        CheckForRateUs();
        
        LoadAds();
        
        SetPlayerPosition();
    }

   
    /// <summary>
    /// Runs every frame, so Constants.speed always reflects the vehicle that activePlayer points
    /// at, including right after a swap.
    /// </summary>
    void Update ()
    {
        // GetComponentInChildren checks the vehicle object first and then its children, so the
        // Rigidbody may sit on a child such as the bike body. The factor scales the magnitude: 10
        // units per second gives 27.
        Constants.speed = Players[Constants.activePlayer].GetComponentInChildren<Rigidbody>().velocity.magnitude * 2.7f;
        
    }

    void InitializeCar()
    {
    }
   /// <summary>
   /// The folder depends on the mode, and the level number is appended after Level0, so mode 0
   /// level 3 loads Levels2.5D/Level03 and level 12 loads Levels2.5D/Level012. If no asset exists
   /// at the path, Resources.Load returns null and Instantiate throws. With no GameMode saved, the
   /// first check's default of 0 selects mode 0 here, unlike the check in Awake.
   /// </summary>
   void InitializeLevel()
    {
        if (PlayerPrefs.GetInt("GameMode", 0) == 0)
        {
            Instantiate(Resources.Load("Levels2.5D/Level0"+PlayerPrefs.GetInt("CurrentLevelGM0", 0)));
        }
        else if (PlayerPrefs.GetInt("GameMode", 1) == 1)
        {
            Instantiate(Resources.Load("Levels3D/Level0" + PlayerPrefs.GetInt("CurrentLevelGM1", 0)));
        }
        else if (PlayerPrefs.GetInt("GameMode", 2) == 2)
        {
            Instantiate(Resources.Load("containerLevels/Level0" + PlayerPrefs.GetInt("CurrentLevelGM2", 0)));
        }
        else if (PlayerPrefs.GetInt("GameMode", 3) == 3)
        {
            Instantiate(Resources.Load("BoatLevels/Level0" + PlayerPrefs.GetInt("CurrentLevelGM3", 0)));
        }
    }

    /// <summary>
    /// FindGameObjectWithTag returns a single active object with the Player tag, and it is looked
    /// up again for each assignment, so vehicles left inactive are never moved here.
    /// </summary>
    void SetPlayerPosition()
    {

        // Mode 0 uses a fixed spawn point with zero rotation for each of levels 1 to 30; any other
        // level leaves the vehicle where it was.
        if (PlayerPrefs.GetInt("GameMode", 0) == 0)
        {
            switch (PlayerPrefs.GetInt("CurrentLevelGM0", 0))
            {
                case 1:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(112.53f, 39.77f, -126f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 2:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(111.909f, 41.97f, -115.41f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 3:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(121.00f, 39.33f, 28.13f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 4:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(120.58f, 50.20f, 151.50f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 5:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(116.88f, 39.5f, -57f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 6:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(125.54f, 31.34f, -230f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 7:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(115.68f, 37.48f, -240f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 8:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(116.233f, 33.35f, -159.58f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 9:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(123.75f, 46.66f, -161.42f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 10:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(114.565f, 44.188f, -195.628f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 11:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(115.249f, 34.22f, -23.77f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 12:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(112.93f, 44.635f, 94.25f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 13:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(111.15f, 34.5f, -14f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 14:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(112.96f, 34.023f, -174f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 15:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(115.25f, 39.5f, -199.52f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 16:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(114.62f, 31.67f, -170.52f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 17:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(111.95f, 33.81f, -146.6f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 18:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(110.52f, 34.14f, -16.57f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 19:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(114.52f, 45.63f, -158.25f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 20:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(113.94f, 42.34f, -139.25f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 21:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(115.07f, 48.23f, -37.09f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 22:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(123.02f, 47.16f, -162.05f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 23:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(114.8f, 32.17f, -100.86f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 24:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(115.14f, 38.88f, -172.37f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 25:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(110.71f, 34.44f, -191.57f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 26:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(114.32f, 40.9f, -198.03f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 27:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(112.04f, 34.03f, -175.56f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 28:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(112.72f, 44.39f, 96.73f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 29:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(114.8f, 34.5f, -18.6f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 30:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(123.02f, 46.9f, -161.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;

                default:
                    break;
            }
        }
        else if (PlayerPrefs.GetInt("GameMode", 1) == 1)
        {
            // Mode 1 uses the same point and a 90-degree yaw for levels 1 to 15, except level 11,
            // whose point is shifted slightly on x and z. Other levels match no case and are not
            // moved.
            switch (PlayerPrefs.GetInt("CurrentLevelGM1", 0))
            {
                case 1:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 2:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 3:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 4:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 5:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 6:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 7:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 8:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 9:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 10:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 11:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.4f, 10.75f, 4.21f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 12:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 13:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 14:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
                case 15:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(4.5f, 10.75f, 5.3f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                    break;
            }
        }
        else if (PlayerPrefs.GetInt("GameMode", 2) == 2)
        {
            // Modes 2 and 3 copy the position of the level's startpos object, which exists only
            // because InitializeLevel instantiated the level in Awake. Rotation is left unchanged,
            // and levels outside 1 to 15 are not moved.
            switch(PlayerPrefs.GetInt("CurrentLevelGM2", 0))
            {
                case 1:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 2:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 3:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 4:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 5:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 6:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 7:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 8:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 9:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 10:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 11:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 12:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 13:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 14:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 15:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
            }
        }
        else if(PlayerPrefs.GetInt("GameMode", 3) == 3)
        {
            // Same startpos lookup as mode 2, read from the boat level.
            switch (PlayerPrefs.GetInt("CurrentLevelGM3", 0))
            {
                case 1:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 2:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 3:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 4:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 5:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 6:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 7:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 8:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 9:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 10:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 11:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 12:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 13:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 14:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
                case 15:
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = GameObject.FindGameObjectWithTag("startpos").transform.position;
                    break;
            }
        }

    }

    /// <summary>
    /// Shows the rate prompt on even-numbered levels while RateUsStatus is still 0; for example,
    /// level 4 opens it and level 5 does not. A nonzero RateUsStatus suppresses it in both modes.
    /// </summary>
    void CheckForRateUs()
    {
        if (PlayerPrefs.GetInt("GameMode", 0) == 0)
        {
            if (PlayerPrefs.GetInt("RateUsStatus", 0) == 0)
            {
                if (PlayerPrefs.GetInt("CurrentLevelGM0", 0) % 2 == 0)
                {
                    Instantiate(Resources.Load("Menu/RateUsMenu"));
                }
            }
        }
        else if (PlayerPrefs.GetInt("GameMode", 1) == 1)
        {
            if (PlayerPrefs.GetInt("RateUsStatus", 0) == 0)
            {
                if (PlayerPrefs.GetInt("CurrentLevelGM1", 0) % 2 == 0)
                {
                    Instantiate(Resources.Load("Menu/RateUsMenu"));
                }
            }
        }

    }

    /// <summary>
    /// The activeSelf check skips a SetActive call when the HUD is already hidden.
    /// </summary>
    void HideEveryThing()
    {
        if (hudMenu.activeSelf)
        {
            hudMenu.SetActive(false);
        }
             
    }

    /// <summary>
    /// Turns the same object back on; like HideEveryThing, it throws if Start has not yet set
    /// hudMenu.
    /// </summary>
    void ShowEveryThing()
    {
        if (!hudMenu.activeSelf)
        {
            hudMenu.SetActive(true);
        }
    }

    /// <summary>
    /// Each call spawns a new copy of the Description prefab from Resources.
    /// </summary>
    void InstanstiateDescriptionPopup()
    {
        Instantiate(Resources.Load("Description"));
    }

    /// <summary>
    /// Hands ad loading to AdsManager; Start calls it once per level load.
    /// </summary>
    void LoadAds()
    {
        AdsManager.LoadAllAds();
    }

    /// <summary>
    /// carToSwap is 1-based and the decrement turns it into a Players index, so 2 selects
    /// Players[1]. Modes 0 and 1 run the same sequence and differ only in the camera script they
    /// stop. Mode 3 adds bike-specific lookups, and mode 2 has no branch, so a swap does nothing
    /// there.
    /// </summary>
    void SwapVehical(int carToSwap)
    {
        if (PlayerPrefs.GetInt("GameMode", 0) == 0)
        {
            carToSwap--;
            // Position and velocity are captured before the old vehicle is deactivated.
            vehicalPosition = Players[Constants.activePlayer].transform.position;
            
            vehicalSpeed = Players[Constants.activePlayer].GetComponent<Rigidbody>().velocity;
            // SpeedCheck is sent while the old vehicle is still active. SendMessage with its
            // default options logs an error if no script on that object has a method by that name.
            Players[Constants.activePlayer].SendMessage("SpeedCheck");
            // Deactivating the root hides the whole old vehicle; the effect is then spawned where
            // it stood, using this manager's rotation.
            Players[Constants.activePlayer].transform.root.gameObject.SetActive(false);
            Instantiate(Effect, vehicalPosition, transform.rotation);
            // Mode 0 stops a FollowTarget camera and mode 1 a SmoothFollow, so the main camera
            // must carry the matching component; otherwise GetComponent returns null and the call
            // throws.
            mainCamera.GetComponent<UnityStandardAssets.Utility.FollowTarget>().StopCamera();

            Players[carToSwap].transform.root.gameObject.SetActive(true);

            // activePlayer is updated before GearCheck is sent, so code that reads
            // Constants.activePlayer during that message gets the new index.
            Constants.activePlayer = carToSwap;

            Players[carToSwap].transform.position = vehicalPosition;

            Players[Constants.activePlayer].SendMessage("GearCheck");

            // Adds rather than assigns, so the new velocity is the vehicle's own plus the old one;
            // for example, (0,0,0) + (0,0,5) gives (0,0,5).
            Players[carToSwap].GetComponent<Rigidbody>().velocity += vehicalSpeed;
        }
        else if (PlayerPrefs.GetInt("GameMode", 1) == 1)
        {
            // Same sequence as mode 0.
            carToSwap--;
            vehicalPosition = Players[Constants.activePlayer].transform.position;
            vehicalSpeed = Players[Constants.activePlayer].GetComponent<Rigidbody>().velocity;
            Players[Constants.activePlayer].SendMessage("SpeedCheck");
            Players[Constants.activePlayer].transform.root.gameObject.SetActive(false);
            Instantiate(Effect, vehicalPosition, transform.rotation);
            mainCamera.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().StopCamera();

            Players[carToSwap].transform.root.gameObject.SetActive(true);

            Constants.activePlayer = carToSwap;

            Players[carToSwap].transform.position = vehicalPosition;

            Players[Constants.activePlayer].SendMessage("GearCheck");

            Players[carToSwap].GetComponent<Rigidbody>().velocity += vehicalSpeed;
        }
        else if (PlayerPrefs.GetInt("GameMode",3) == 3)
        {
            // Mode 3 switches between the boats (0 and 2) and the bike (any other index).
            carToSwap--;
            // For index 1, the bike, the position comes from the object tagged BikeBody rather
            // than from the Players entry.
            if (Constants.activePlayer == 1)
            {
                vehicalPosition = GameObject.FindGameObjectWithTag("BikeBody").transform.position;
            }
            else
            {
                vehicalPosition = Players[Constants.activePlayer].transform.position;
            }
            // Velocity is read from the first Rigidbody found on the vehicle or its children.
            vehicalSpeed = Players[Constants.activePlayer].GetComponentInChildren<Rigidbody>().velocity;
            // Boats take SpeedCheck on the Players entry itself; any other index sends it to the
            // child at position 5.
            if (Constants.activePlayer == 0 || Constants.activePlayer == 2)
            {
                Players[Constants.activePlayer].SendMessage("SpeedCheck");
            }
            else
            {
                Debug.Log("working  "+Players[Constants.activePlayer].transform.GetChild(5));
               // The bike's scripts are on its sixth child, so messages for the bike go to
               // GetChild(5).
               Players[Constants.activePlayer].transform.GetChild(5).SendMessage("SpeedCheck");
            }
            Players[Constants.activePlayer].transform.root.gameObject.SetActive(false);
            Instantiate(Effect, vehicalPosition, transform.rotation);
            // HudmenuCheck switches the controls to the new vehicle half a second later. Unlike
            // modes 0 and 1, the camera is not stopped here.
            Invoke("HudmenuCheck", 0.5f);
            
            // The new index is stored before the delayed HudmenuCheck runs, so it switches to the
            // controls of the new vehicle.
            Constants.activePlayer = carToSwap;
            Debug.Log(carToSwap);
            Players[carToSwap].transform.position = vehicalPosition;
            // Unlike modes 0 and 1, this activates the Players entry itself rather than its root,
            // so the new vehicle only becomes active in the hierarchy if its root is already
            // active.
            Players[carToSwap].gameObject.SetActive(true);
            // For the bike, its Start methods are called again by message right after it is
            // enabled.
            if (carToSwap == 1)
            {
                Players[carToSwap].gameObject.SendMessage("Start");
            }
            // GearCheck follows the same split as SpeedCheck; an index other than 0, 1 or 2 gets
            // no GearCheck.
            if (Constants.activePlayer == 0 || Constants.activePlayer == 2)
            {
                Debug.Log("gear");
                Players[Constants.activePlayer].SendMessage("GearCheck");
            }
            else if(Constants.activePlayer == 1)
            {
                Players[Constants.activePlayer].transform.GetChild(5).SendMessage("GearCheck");
            }

            // As in the other modes, the old velocity is added to the new vehicle's velocity, here
            // on the first Rigidbody found in its hierarchy.
            Players[carToSwap].GetComponentInChildren<Rigidbody>().velocity += vehicalSpeed;

        }
        

    }

    /// <summary>
    /// Within this class it runs only through Invoke from SwapVehical, half a second after
    /// activePlayer changes. It shows one control set and hides the other, using the arrays from
    /// Awake, which are filled only when the mode was 3 at load time.
    /// </summary>
    private void HudmenuCheck()
    {
        if(Constants.activePlayer == 0 || Constants.activePlayer == 2)
        {
            Debug.Log("Constants.activePlayer");
            foreach (GameObject hud in hudmenuboat)
            {
                hud.SetActive(true);
            }
            foreach (GameObject hud in hudmenubike)
            {
                hud.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject hud in hudmenubike)
            {
                hud.SetActive(true);
            }
            foreach (GameObject hud in hudmenuboat)
            {
                hud.SetActive(false);
            }
        }
    }


}
