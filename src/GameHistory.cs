using UnityEngine;

/// <summary>
/// Keep the history of all useful variables in the game
/// </summary>
public class GameHistory : MonoBehaviour {
    /// <summary>
    /// The current score.
    /// </summary>
    public float CurrentScore;
    /// <summary>
    /// The high score of player.
    /// </summary>
    float m_HighScore = -1f;
    /// <summary>
    /// The total coins of player.
    /// </summary>
    float m_TotalCoins = -1f;
    /// <summary>
    /// The number of coin collected by player in current round.
    /// </summary>
    public float NumberOfCoinCollected;
    /// <summary>
    /// The number of time power used by player in current round.
    /// </summary>
    public float NumberOfTimePowerUsed;
    /// <summary>
    /// The number of time bird is called by player in current round.
    /// </summary>
    public float NumberOfTimeBirdIsCalled;
    /// <summary>
    /// Gets or sets the total coins which is persisted in device.
    /// </summary>
    /// <value>
    /// The total coins.
    /// </value>
    public float TotalCoins
    {
        get
        {
            if (m_TotalCoins == -1f)
            {
                //To set the coins if playerprefs doesn't contain
                if (!PlayerPrefs.HasKey("TotalCoins"))
                {
                    m_TotalCoins = 0;
                }
                else
                {
                    m_TotalCoins = PlayerPrefs.GetFloat("TotalCoins");
                }
                return m_TotalCoins;
            }
            return m_TotalCoins;
        }
        set
        {
            PlayerPrefs.SetFloat("TotalCoins", value);
            m_TotalCoins = value;
        }
    }

    /// <summary>
    /// Gets or sets the high score which is persisted in device.
    /// </summary>
    /// <value>
    /// The high score.
    /// </value>
    public float HighScore
    {
        get
        {
            if (m_HighScore == -1f)
            {
                m_HighScore = PlayerPrefs.GetFloat("HighScore");
                return m_HighScore;
            }
            return m_HighScore;
        }
        set
        {
            if (value > HighScore)
            {
                PlayerPrefs.SetFloat("HighScore", value);
                m_HighScore = value;
            }
        }
    }

	//Unique instance, to ensure that no other game object 
	//can play with this script
	private static GameHistory uniqueInstance;

	/// <summary>
	/// Singleton of the game history
	/// </summary>
	public static GameHistory getInstance(){
		
		//Only one instance of game history should be there
		if(!uniqueInstance){
			uniqueInstance= GameObject.FindObjectOfType(typeof(GameHistory)) as GameHistory;
			if(!uniqueInstance){
				GameObject obj=new GameObject();
				obj.name="Main Camera";

                uniqueInstance=obj.AddComponent(typeof(GameHistory)) as GameHistory;				
			}		
		}
		
		return uniqueInstance;
	}

    /// <summary>
    /// Start game, reset all local variables
    /// </summary>
	public void StartGame(){
		CurrentScore = 0;
        NumberOfCoinCollected = 0;
        NumberOfTimePowerUsed = 0;
        NumberOfTimeBirdIsCalled = 0;
	}

    /// <summary>
    /// Stop the game, increment highscore,total coin etc
    /// </summary>
	public void StopGame(){

        //Update highscore
        HighScore = CurrentScore;

        //Update total coin
        TotalCoins = TotalCoins + NumberOfCoinCollected;

    }

}
