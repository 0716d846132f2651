/*
 * Runs the main menu. It starts the ad services and unlocks level buttons and the second character
 * from the saved LevelsCompleted count. It also moves between the player and level selection
 * panels. The chosen player and level are kept in the static playerNum and levelnumber, which
 * outlive the scene load and are read by MainManger in the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ChartboostSDK;
using Heyzap;

public class MainMenuHandler : MonoBehaviour {

    public static int playerNum, levelnumber;
    public GameObject PlayerSelection;
    public GameObject LevelSelection, LoadingPanel,exitPanel;
    public Button[] LevelButtons;
    public Button GirlButton;
    private AudioSource buttonSound;
    public GameObject lockbutton, circle, unlocktext;
	// Use this for initialization
	void Start () {

        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);

        CBExternal.cacheInterstitial(CBLocation.Default);

        HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = "top" });

        buttonSound = GetComponent<AudioSource>();
        
        // Unlocks buttons 0 through LevelsCompleted, one more than the saved count. With 0 saved
        // only the first level opens, and with 3 saved four do, so LevelButtons needs
        // LevelsCompleted + 1 entries.
        for (int i = 0; i <= PlayerPrefs.GetInt("LevelsCompleted"); i++)
        {
            LevelButtons[i].interactable = true;
        }

        // The girl character opens once five levels are recorded.
        if (PlayerPrefs.GetInt("LevelsCompleted") >= 5) 
        {
            GirlButton.interactable = true;
            circle.SetActive(false);
            lockbutton.SetActive(false);
        }
        // Returning through MainManger.Next skips player selection and opens level selection
        // directly.
        if (MainManger.isNext)
        {
            MainManger.isNext = false;
            PlayerSelection.SetActive(false);
            LevelSelection.SetActive(true);
            if (HZIncentivizedAd.IsAvailable())
            {
                HZIncentivizedAd.Show();
            }
        }

	}

    public void GirlTextButton()
    {
        unlocktext.SetActive(true);
        // Alpha is reset to fully visible each time the message is shown.
        unlocktext.GetComponent<CanvasRenderer>().SetAlpha(1);
    }
    // Update is called once per frame
    void Update () {
	
	}
    public void selectionback()
    {
        PlayerSelection.SetActive(false);
        HZInterstitialAd.Show();
    }
    public void LevelBack()
    {
        LevelSelection.SetActive(false);
        PlayerSelection.SetActive(true);
        HZInterstitialAd.Show();
    }  
    public void Play()
    {
        PlayerSelection.SetActive(true);
        buttonSound.Play();
    }
    public void Back()
    {
        PlayerSelection.SetActive(false);
        buttonSound.Play();
        HZInterstitialAd.Show();
    }
    public void RateUs()
    {
        buttonSound.Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.superhero_game");
    } 
    public void MoreGames()
    {
        buttonSound.Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Game+Studio");
    }
    public void Exit()
    {
        buttonSound.Play();
        exitPanel.SetActive(true);
        HZInterstitialAd.Show();
    }
    public void Yes()
    {
        buttonSound.Play();
        Application.Quit();
        HZInterstitialAd.Show();
    }
    public void No()
    {
        buttonSound.Play();
        exitPanel.SetActive(false);
        HZInterstitialAd.Show();
    }

    public void PlayerSelectionFunction(int pnumber)
    {
        // In MainManger, 0 selects the hero mission panels and any other value the girl panels.
        // The value also indexes the Players array.
        playerNum = pnumber;
        PlayerSelection.SetActive(false);
        LevelSelection.SetActive(true);
        buttonSound.Play();
        HZInterstitialAd.Show();

    } 

    public void LevelFunction(int levelnum)
    {
        // Stored as a 1-based level number. MainManger subtracts one for its array indexes.
        levelnumber = levelnum;
        LoadingPanel.SetActive(true);
        buttonSound.Play();
        SceneManager.LoadScene("cutScene");
        HZInterstitialAd.Show();
    }
}
