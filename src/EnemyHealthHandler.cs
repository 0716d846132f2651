/*
 * Watches the enemy health bar's fill. Once the fill reaches zero, it raises the static enemyDead
 * flag that the enemy handlers read, and five seconds later it saves progress and shows a result
 * panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnemyHealthHandler : MonoBehaviour {

    private Image healthItem;
    public static bool enemyDead;
    public GameObject LevelCompleted;
    public GameObject CongratulationPanel;
    private bool called; 
	// Use this for initialization
	void Start () {
        enemyDead = false;
        called = false;
        healthItem = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
        if (healthItem.fillAmount <= 0f && !called)
        {
            called = true;
            enemyDead = true;
            Invoke("LevelCompletedFunction", 5);
        }
	}

    void LevelCompletedFunction()
    {

        // Level 10 shows the congratulation panel and saves no progress.
        if (MainMenuHandler.levelnumber != 10)
        {

            // Saved progress only rises. Finishing level 3 with 5 stored keeps 5.
            if (PlayerPrefs.GetInt("LevelsCompleted") < MainMenuHandler.levelnumber)
            {
                PlayerPrefs.SetInt("LevelsCompleted", MainMenuHandler.levelnumber);
            }
            LevelCompleted.SetActive(true);

        }
        else
        {
            CongratulationPanel.SetActive(true);
        }
    }

    public void ReduceHealth(float amount)
    {
        
        // Damage is scaled by frame time. For example, 5 at 0.02 s removes 0.1 of the bar.
        healthItem.fillAmount -= amount*Time.deltaTime;
   
    }
}
