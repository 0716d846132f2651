/*
 * Sets up a level scene from the static choices made in the main menu. levelnumber picks the
 * mission panel, player position, enemy portrait and mission objects, and playerNum picks the
 * character. The public methods serve the level's buttons: pausing and resuming time, reloading,
 * and returning to the menu. isNext tells the menu to open on level selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Heyzap;


public class MainManger : MonoBehaviour {

	// Use this for initialization
    public GameObject[] Players;
    public GameObject[] HeroMissionPanels;
    public GameObject[] GirlMissionPanels;
    public GameObject[] MissionObjects;
    public Sprite[] enemySprites;
    public Transform[] PlayerPositions;
    public Image enemyImage;

    public GameObject PausePanel;
    private bool called;
    public static bool isNext;


    /// <summary>
    /// Awake reads the MainMenuHandler values before any Start runs. levelnumber is 1-based, so
    /// level 1 uses index 0 of each array, and every array needs one entry per level.
    /// </summary>
    void Awake()
    {
        
        if (MainMenuHandler.playerNum == 0)
        {
            HeroMissionPanels[MainMenuHandler.levelnumber - 1].SetActive(true);
        }
        else
        {
            GirlMissionPanels[MainMenuHandler.levelnumber - 1].SetActive(true);
        }

        Players[MainMenuHandler.playerNum].SetActive(true);
        Players[MainMenuHandler.playerNum].transform.position = PlayerPositions[MainMenuHandler.levelnumber-1].position;

        enemyImage.sprite = enemySprites[MainMenuHandler.levelnumber-1];

        MissionObjects[MainMenuHandler.levelnumber - 1].SetActive(true);

    }
	void Start () {
        isNext = false;

        HZBannerAd.Hide();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Okay()
    {
      
        MissionObjects[MainMenuHandler.levelnumber-1].SetActive(true);
        HeroMissionPanels[MainMenuHandler.levelnumber - 1].SetActive(false);
        GirlMissionPanels[MainMenuHandler.levelnumber - 1].SetActive(false);
    }
    public void Pause()
    {
        // Time scale 0 freezes gameplay until Resume, Restart or Home restores 1.
        Time.timeScale = 0;
        PausePanel.SetActive(true);

        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
    }
    public void Resume()
    {
        Time.timeScale = 1;  
        PausePanel.SetActive(false);
         HZInterstitialAd.Show();
    }
    public void Restart()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
        Time.timeScale = 1;
        // Reloads the current scene, which reruns Awake with the same menu choices.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void Home()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MAINMENU");
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }     
    }
    public void Next()
    {
        // MainMenuHandler.Start reads and clears this flag in the menu scene.
        isNext = true;
        SceneManager.LoadScene("MAINMENU");
    }
}
