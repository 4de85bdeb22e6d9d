using UnityEngine;

/// <summary>
/// Controller for all GUI elements of the game
/// </summary>
public class GUIModel : MonoBehaviour {
	
	//Unique instance, to ensure that no other game object 
	//can play with this script
	private static GUIModel uniqueInstance;
    /// <summary>
    /// The width of the save me button. It will be changed as per
    /// the elapse of the time after player is fail
    /// </summary>
    public float SaveMeButtonWidth = 370.0f;
    /// <summary>
    /// Gets or sets the current screen.
    /// </summary>
    /// <value>
    /// The current screen.
    /// </value>
    public ScreenList CurrentScreen=ScreenList.OBJECTIVES;
    /// <summary>
    /// The GUI skin of the game.
    /// </summary>
    public GUISkin GameSkin;
    /// <summary>
    /// Whether Internet connectivity dialog need to show or not.
    /// </summary>
    public bool ShowInternetConnectivityDialog;
    /// <summary>
    /// Whether message dialog need to show or not.
    /// </summary>
    public bool ShowMessageDialog;
    /// <summary>
    /// Whether tutorial message dialog need to show or not.
    /// </summary>
    public bool ShowTutorialMessageDialog;
    /// <summary>
    /// The message which is shown in message dialog
    /// </summary>
    public string Message=string.Empty;
    /// <summary>
    /// The button click audio.
    /// </summary>
    public GameObject ButtonClickAudio;
    /// <summary>
    /// The name of the tutorial.
    /// </summary>
    public string TutorialName=string.Empty;
    /// <summary>
    /// Whether to show exit ask dialog.
    /// </summary>
    public bool ShowExitAskDialog=false;
    /// <summary>
    /// Whether to show setting dialog.
    /// </summary>
    public bool ShowSettingDialog=false;

    /// <summary>
    /// Screen width is 700. It is original width of the screen for which we have designed
    /// our textures
    /// </summary>
    public static float originalWidth = 700.0f;
    /// <summary>
    /// Screen height is 1200. It is original height of the screen for which we have designed
    /// our textures
    /// </summary>
    public static float originalHeight = 1200.0f;

    /// <summary>
    /// To adjust the matrix of screen per original screen size
    /// </summary>
    public static void ScaleScreen()
    {

        // Maps the 700x1200 design space onto the real screen, with each axis scaled
        // independently. A 1080x1920 screen gives x 1.543 and y 1.6, so all Rects below are
        // written in design units.
        Vector3 scale = new Vector3(
            Screen.width / originalWidth,
            Screen.height / originalHeight, 1.0f);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
    }

    /// <summary>
    /// Resets the GUI matrix.
    /// </summary>
    public void ResetGUIMatrix()
    {
        // Returns to an unscaled identity matrix, undoing ScaleScreen.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1)); 
    }

    /// <summary>
    /// Initialize plugins
    /// </summary>
    void Start()
    {
        //To check whether audio setting on/off
        if (PlayerPrefs.GetInt("AudioStatus") == 0)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }

        //Initialize play games services for leaderboard
        PlayGameServices.enableDebugLog(true);
        PlayGameServices.init("****", true ,  true , true );
		
		//Initialize admob for getting banner and interstital ad
		AdMob.init ("****",
		            "****"
		            );
		AdMob.requestInterstital ("****", 
		                         "****");
		AdMob.createBanner (AdMobBanner.SmartBanner,AdMobLocation.BottomCenter);
    }

	/// <summary>
	/// Singleton of the GUI controller
	/// </summary>
	public static GUIModel getInstance(){
		
		//Only one instance of GUI manager should be there
		if(!uniqueInstance){
			// An existing GUIModel in the scene is reused before a new one is created. The created
			// object is named "Player", and other code may search for it by that name.
			uniqueInstance= GameObject.FindObjectOfType(typeof(GUIModel)) as GUIModel;
			if(!uniqueInstance){
				GameObject g=new GameObject();
				g.name="Player";
				uniqueInstance=g.AddComponent(typeof(GUIModel)) as GUIModel;				
			}
			// Keeps the singleton alive across scene loads so the GUI state is not rebuilt.
			DontDestroyOnLoad(uniqueInstance);
		}
		
		return uniqueInstance;
	}
	
	/// <summary>
	/// The screen list.
	/// </summary>
	public enum ScreenList
	{
		INTRODUCTION,
		GAME_PLAY,
		PLAYER_FAIL,
        OBJECTIVES,
        PLAYER_SCORE
	}
	
	void OnGUI(){

        //If any dialogs are not there on screen and user pressed escape
        //then show the ask exit dialog and animate the ad
        if (!ShowInternetConnectivityDialog && !ShowMessageDialog && !ShowSettingDialog && !ShowTutorialMessageDialog && Input.GetKeyDown(KeyCode.Escape))
        {
            // Only reachable when no other dialog is open. Those dialogs consume Escape themselves
            // to close. Setting the time scale to 0 pauses gameplay until NO restores it to 1.
            ShowExitAskDialog = true;
            Time.timeScale = 0;
            AdMob.displayInterstital();
        }

		//Scale screen for each device
		ScaleScreen();

		//Initialize gui skin
        GUI.skin = GameSkin;

        // Every control is drawn inside this group in design units. The matching GUI.EndGroup is
        // at the very end of OnGUI, so no early return may be added between them.
        GUI.BeginGroup(new Rect(0, 0, originalWidth, originalHeight));

        switch (CurrentScreen)
        {
			case ScreenList.INTRODUCTION:
                GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty, "InstructionBackground");

                //Show setting icon
                if (GUI.Button(new Rect(500, 0, 200, 200), string.Empty, "SettingIcon"))
                {
                    ShowSettingDialog = true;
                }


                //play click sound and notify to all behaviours that game is started
                if (GUI.Button(new Rect(280, 950, 370, 132), "PLAY", "ButtonBig"))
                {
                    PlayClickAudio();
                    GameHistory.getInstance().StartGame();
                    GameModel.getInstance().StartGame(-1);
                    GUIModel.getInstance().StartGame();
                }
				break;
			case ScreenList.GAME_PLAY:

                //Show score
                GUI.Label(new Rect(400, 20, 232, 56), Mathf.Round(GameHistory.getInstance().CurrentScore).ToString(), "ScoreBackground");

                //Show coins collected
                GUI.Label(new Rect(480, 80, 150, 56), Mathf.Round(GameHistory.getInstance().NumberOfCoinCollected).ToString(), "ScoreBackground");

                //Small coin icon on coins collected textfield
                GUI.Label(new Rect(580, 90, 40, 40), string.Empty, "GoldCoinIcon");

                //Power up progress bar background and foreground
                GUI.Box(new Rect(20, 20, 100, 200), string.Empty, "PowerProgressForground");
                // The bar grows upward from a fixed bottom at y = 210, and 1.8 px stands for each
                // percent. At 100% it is 180 px tall starting at y = 30. At 50% it is 90 px tall
                // starting at y = 120.
                GUI.Box(new Rect(30, 30+(180-1.8f*GameModel.getInstance().PowerProgressPercentage), 80, 1.8f * GameModel.getInstance().PowerProgressPercentage), string.Empty, "PowerProgressBackground");


                //If Power progress bar is full animate the full power
                if (GameModel.getInstance().PowerProgressPercentage >= 100)
                {
                    // Time.time * 10 % 2 floored gives 0 or 1, so the style name alternates
                    // between "PowerProgressFull0" and "PowerProgressFull1" every tenth of a
                    // second.
                    GUI.Box(new Rect(30, 30 + (180 - 1.8f * GameModel.getInstance().PowerProgressPercentage), 80, 1.8f * GameModel.getInstance().PowerProgressPercentage), string.Empty, "PowerProgressFull" + Mathf.FloorToInt(Time.time * 10.0f % 2.0f));
                }

                //Show tutorial dialog only once every time pause is clicked.otherwise hide the tutorial
                //and start the game
                if (getInstance().ShowTutorialMessageDialog)
                {
                    GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty, getInstance().TutorialName);
                    if (GUI.Button(new Rect(280, 950, 180, 66), "OK", "ButtonBig"))
                    {
                        getInstance().ShowTutorialMessageDialog = false;
                        Time.timeScale = 1;
                        // Volume is restored only when the audio setting is on, so a player who
                        // muted sound stays muted after the tutorial.
                        if (PlayerPrefs.GetInt("AudioStatus") == 0)
                        {
                            AudioListener.volume = 1;
                        }
                        
                    }
                }

				break;
			case ScreenList.PLAYER_FAIL:

                //Show savme progressbar with big width and animated tweening
                GUI.Label(new Rect(170, 825, SaveMeButtonWidth, 56), string.Empty, "SaveMeButtonProgressBar");

                //To save progressive states of the player
                float saveMeCost = 10;
                // These thresholds are checked in ascending order and each one overwrites the
                // cost, so the highest one passed wins. A score of 60000 costs 1500. The
                // comparisons are strict, so a score of exactly 5000 still costs 10.
                if (GameHistory.getInstance().CurrentScore > 5000.0f)
                {
                    saveMeCost = 50;
                }
                if (GameHistory.getInstance().CurrentScore > 10000.0f)
                {
                    saveMeCost = 100;
                }
                if (GameHistory.getInstance().CurrentScore > 50000.0f)
                {
                    saveMeCost = 1500;
                }
                if (GameHistory.getInstance().CurrentScore > 100000.0f)
                {
                    saveMeCost = 2500;
                }


                //Click for save me button
                if (GUI.Button(new Rect(100, 685, 506, 214), string.Empty, "SaveMeButton"))
                {
                    PlayClickAudio();
                    if (GameHistory.getInstance().TotalCoins + GameHistory.getInstance().NumberOfCoinCollected >= saveMeCost)
                    {
                        GameModel.getInstance().StartGame(GameModel.getInstance().CurrentSegmentId);
                        GUIModel.getInstance().StartGame();
                        // The run's unbanked coins are spent first, and the remainder comes out of
                        // TotalCoins. For example, TotalCoins 40 plus 20 collected at a cost of 50
                        // leaves TotalCoins at 10 and collected at 0. The sufficiency check above
                        // keeps the result from going below zero.
                        GameHistory.getInstance().TotalCoins = GameHistory.getInstance().NumberOfCoinCollected + GameHistory.getInstance().TotalCoins - saveMeCost;
                        GameHistory.getInstance().NumberOfCoinCollected = 0;
                        // Stopping the tween by the same name given in StopGame keeps its
                        // oncomplete from firing ShowPlayerScore, which would otherwise pull the
                        // revived player to the score screen.
                        iTween.StopByName("saveMebuttonSize");
                    }
                }

                //Show sufficient coin to play dialog, if player doesn't have sufficient coins to play
                if (GameHistory.getInstance().TotalCoins + GameHistory.getInstance().NumberOfCoinCollected < saveMeCost)
                {
                    GUI.Box(new Rect(430, 885, 245, 121), string.Empty, "DontHaveSufficientCoin");
                }

                //Save me cost
                GUI.Label(new Rect(350, 765, 232, 56), saveMeCost.ToString(), "SmallestFont");

				break;
            case ScreenList.PLAYER_SCORE:
                GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty, "PlayerScoreBackground");

                //Show setting icon
                if (GUI.Button(new Rect(500, 0, 200, 200), string.Empty, "SettingIcon"))
                {
                    ShowSettingDialog = true;
                }

                //Show score and coins collected
                GUI.Label(new Rect(220, 350, 232, 56), Mathf.Round(GameHistory.getInstance().CurrentScore).ToString(), "BigFont");
                GUI.Label(new Rect(370, 595, 232, 56), Mathf.Round(GameHistory.getInstance().TotalCoins).ToString(), "SmallFont");

                //Say congrats for particular score if it is new highscore otherwise show highscore
                if (GameHistory.getInstance().CurrentScore == GameHistory.getInstance().HighScore)
                {
                    GUI.Box(new Rect(45, 820, 610, 101), string.Empty, "Congratulation");
                }
                else if(GameHistory.getInstance().HighScore>0)
                {
                    GUI.Label(new Rect(0, 820, GUIModel.originalWidth, 56), "HIGH SCORE :" + Mathf.Round(GameHistory.getInstance().HighScore).ToString(), "CenteredSmallText");
                }

                //Show rateus section with offer or without offer
                if (PlayerPrefs.GetInt("RateUs") == 1)
                {
                    //Show rateus button
                    if (GUI.Button(new Rect(20, 550, 187, 250), string.Empty, "RateUsWithoutOffer"))
                    {
                        ExternalLinks.GoToRateUSlink();
                    }
                }
                else
                {
                    //Show rate us button, when users click the button show message of getting coins
                    if (GUI.Button(new Rect(20, 550, 187, 250), string.Empty, "RateUs"))
                    {
                        ExternalLinks.GoToRateUSlink();
                        GameHistory.getInstance().TotalCoins = GameHistory.getInstance().TotalCoins + 500;
                        // The flag is set to 1 so the 500-coin reward is granted only once. After
                        // that, the button is drawn without the offer.
                        PlayerPrefs.SetInt("RateUs", 1);
                        Message = "You have got 500 coins";
                        ShowMessageDialog = true;
                    }
                }

                //Show facebook share section with offer or without offer
                if (PlayerPrefs.GetInt("FacebookShare") == 1)
                {
                    //Show facebook share button
                    if (GUI.Button(new Rect(10, 10, 187, 200), string.Empty, "FacebookShareWithoutOffer"))
                    {
                        ExternalLinks.GoToFacebookShareLink();
                    }
                }
                else
                {
                    //Show facebook share button, when users click the button show message of getting coins
                    if (GUI.Button(new Rect(10, 10, 187, 200), string.Empty, "FacebookShare"))
                    {
                        ExternalLinks.GoToFacebookShareLink();
                        GameHistory.getInstance().TotalCoins = GameHistory.getInstance().TotalCoins + 500;
                        // The same one-time reward rule applies as for rate us, using its own
                        // PlayerPrefs key.
                        PlayerPrefs.SetInt("FacebookShare", 1);
                        Message = "You have got 500 coins";
                        ShowMessageDialog = true;
                    }
                }

                //Show leaderboard button, to show the leaderboard if customer is online
                if (GUI.Button(new Rect(20, 950, 270, 132), string.Empty, "ButtonBig"))
                {
                    PlayClickAudio();
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        // The high score is cast to int before submission, so any fractional part
                        // is dropped.
                        PlayGameServices.submitScore("****", (int)GameHistory.getInstance().HighScore);
                        PlayGameServices.showLeaderboard("****", GPGLeaderboardTimeScope.GPGLeaderboardTimeScopeAllTime);
                    }
                    else
                    {
                        ShowInternetConnectivityDialog = true;
                    }

                }

                //Leaderboard icon on leaderboard button
                GUI.Button(new Rect(100, 980, 113, 62), string.Empty, "LeaderBoardIcon");

                //Play button, to start the game again
                if (GUI.Button(new Rect(320, 950, 370, 132), "PLAY AGAIN", "ButtonBig"))
                {
                    PlayClickAudio();
                    GameHistory.getInstance().StartGame();
                    GameModel.getInstance().StartGame(-1);
                    GUIModel.getInstance().StartGame();
                }

                //Objective icon to go to objective screen
                if (GUI.Button(new Rect(originalWidth - 67, 400, 67, 467), string.Empty, "ObjectiveSliderIcon"))
                {
                    PlayClickAudio();
                    CurrentScreen = ScreenList.OBJECTIVES;
                }
        
                break;
			case ScreenList.OBJECTIVES:
            // This nested group has the same origin as the outer one and is closed by the
            // GUI.EndGroup after the loop. Both must stay paired.
            GUI.BeginGroup(new Rect(0, 0, originalWidth, originalHeight));
             GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty, "ObjectiveBackground");

            //Show objective screen icon to go back to score screen
                if (GUI.Button(new Rect(0, 400, 67, 467), string.Empty, "ObjectiveSliderIconReverse"))
                {
                    PlayClickAudio();
                    CurrentScreen = ScreenList.PLAYER_SCORE;
                }

             //Show objective title and desccription according to scores
             for (int i = 0; i < GameModel.getInstance().ObjectiveTitle.Length; i++)
             {
                // Row i starts at y = 100 + 140i, with the title 20 above and the description 30
                // below. Row 2, for example, is at y = 380. ObjectivePoint is indexed by the same
                // i, so it must be at least as long as ObjectiveTitle.
                GUI.Box(new Rect(230, 100 + (i * 140) - 20, 511, 98), GameModel.getInstance().ObjectiveTitle[i], "ObjectiveTitle");
                GUI.Box(new Rect(100, 100 + (i * 140), 511, 98), string.Empty, "ObjectiveItemBackground");
            
                //If players score is more than some objective's point then show verified sign
                if (GameHistory.getInstance().HighScore >= GameModel.getInstance().ObjectivePoint[i])
                {
                    GUI.Box(new Rect(140, 100 + (i * 140) + 10, 67, 63), string.Empty, "TickSign");
                }

                GUI.Box(new Rect(230, 100 + (i * 140)+30, 511, 98), "Scored " + GameModel.getInstance().ObjectivePoint[i] + " Points", "ObjectiveDescription");
            
            }

            GUI.EndGroup();
			break;
		}

        //To show message dialog
        if (ShowMessageDialog)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ShowMessageDialog = false;
            }
            GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty, "BlackBox");
            GUI.Box(new Rect(50, 300, 616, 600), string.Empty, "DialogBox");
            GUI.Label(new Rect(100, 350, 500, 56), Message, "SmallFont");
            if (GUI.Button(new Rect(170, 700, 370, 132), "OK", "ButtonBig"))
            {
                PlayClickAudio();
                ShowMessageDialog = false;
            }
        }

        //To show Internet connectivity dialog
        if (ShowInternetConnectivityDialog)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ShowInternetConnectivityDialog = false;
            }
            GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty, "BlackBox");
            GUI.Box(new Rect(50, 300, 616, 600), string.Empty, "DialogBox");
            GUI.Label(new Rect(100, 350, 500, 56), "Please check \nyour internet \nconnectivity", "SmallFont");
            if (GUI.Button(new Rect(170, 700, 370, 132), "OK", "ButtonBig"))
            {
                PlayClickAudio();
                ShowInternetConnectivityDialog = false;
            }
        }

        //To show exit ask dialog
        if (ShowExitAskDialog)
        {
            GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty, "BlackBox");
            GUI.Box(new Rect(50, 300, 616, 600), string.Empty, "DialogBox");
            GUI.Label(new Rect(100, 350, 232, 56), "Do you  \nwant to \nexit", "SmallFont");
            if (GUI.Button(new Rect(70, 700, 270, 132), "NO", "ButtonBig"))
            {
                PlayClickAudio();
                Time.timeScale = 1;
                ShowExitAskDialog = false;
            }

            if (GUI.Button(new Rect(370, 700, 270, 132), "YES", "ButtonBig"))
            {
                PlayClickAudio();
                Application.Quit();

            }
        }


        //To show setting dialog
        if (ShowSettingDialog)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ShowSettingDialog = false;
            }
            GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty, "BlackBox");
            GUI.Box(new Rect(50, 300, 616, 650), string.Empty, "DialogBox");
            GUI.Label(new Rect(100, 350, 532, 56), "SETTING", "SmallFont");
            // Each button shows the current state, and clicking it flips the stored value. Volume
            // changes immediately, and the setting persists in PlayerPrefs.
            if (PlayerPrefs.GetInt("AudioStatus") == 0)
            {
                if (GUI.Button(new Rect(70, 430, 560, 132), "SOUND - ON", "ButtonBig"))
                {
                    AudioListener.volume = 0;
                    PlayClickAudio();
                    PlayerPrefs.SetInt("AudioStatus", 1);
                }
            }
            else
            {

                if (GUI.Button(new Rect(70, 430, 560, 132), "SOUND - OFF", "ButtonBig"))
                {
                    AudioListener.volume = 1;
                    PlayClickAudio();
                    PlayerPrefs.SetInt("AudioStatus", 0);
                }
            }

            // The same toggle pattern is used for the tutorial, where 0 shows TUTORIAL-ON.
            if (PlayerPrefs.GetInt("TutorialStatus") == 0)
            {
                if (GUI.Button(new Rect(70, 570, 560, 132), "TUTORIAL-ON", "ButtonBig"))
                {
                    PlayClickAudio();
                    PlayerPrefs.SetInt("TutorialStatus", 1);
                }
            }
            else
            {
                if (GUI.Button(new Rect(70, 570, 560, 132), "TUTORIAL-OFF", "ButtonBig"))
                {
                    PlayClickAudio();
                    PlayerPrefs.SetInt("TutorialStatus", 0);
                }
            }
            if (GUI.Button(new Rect(360, 750, 270, 132), "OK", "ButtonBig"))
            {
                PlayClickAudio();
                ShowSettingDialog = false;
            }
        }
        GUI.EndGroup();
	}


    /// <summary>
    /// This method is used to start the game
    /// </summary>
	public void StartGame(){
        CurrentScreen = ScreenList.GAME_PLAY;
        // Restores the full save-me bar width, because a revive stops the tween partway and leaves
        // the width reduced.
        SaveMeButtonWidth = 370.0f;
	}

    /// <summary>
    /// To change the player state to fail
    /// </summary>
	public void StopGame(){
		// The save-me bar shrinks linearly from 370 to 0 over 2 seconds. "UpdateSaveMeButton" and
		// "ShowPlayerScore" are looked up by name, so renaming either method silently breaks the
		// countdown. The tween name must match the one passed to iTween.StopByName.
		CurrentScreen=ScreenList.PLAYER_FAIL;

        //Initialize the tween for save me button
        iTween.ValueTo(gameObject, iTween.Hash("name", "saveMebuttonSize", "from", 370, "to", 0, "time", 2, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear, "onupdate", "UpdateSaveMeButton", "oncomplete", "ShowPlayerScore"));
	}

    /// <summary>
    /// This method is called from tween to update save me button
    /// </summary>
    /// <param name="width"></param>
    void UpdateSaveMeButton(float width)
    {
        // Called by iTween each update with the current width, which runs from 370 down to 0.
        SaveMeButtonWidth = width;

    }

    /// <summary>
    /// To play click sound
    /// </summary>
    void PlayClickAudio()
    {
        // ButtonClickAudio must be assigned and carry an AudioSource. Otherwise every button that
        // calls this method fails.
        ButtonClickAudio.audio.Play();
    }

    /// <summary>
    /// To Show player score
    /// </summary>
    void ShowPlayerScore()
    {
        //To submit player score to leaderboard and get reward
        GameHistory.getInstance().StopGame();

        CurrentScreen=ScreenList.PLAYER_SCORE;
    }

    void Update()
    {         
    }
}
