/*
 * Mirrors the enemy health bar for the player. When the bar's fill reaches zero it sets the shared
 * playerdead flag that enemies and attacks check. It then hides the mobile controls, plays Dead,
 * and shows the failed panel five seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthHandler : MonoBehaviour {

    public GameObject FailedPanel;
    private Image playerHealthItem;
    public static bool playerdead;
    private GameObject Player;
    private bool called;
    public GameObject MobileControls;
    // Use this for initialization
    void Start () {
        playerdead = false;
        playerHealthItem = GetComponent<Image>();
        Player = GameObject.FindGameObjectWithTag("Player");
    }
	
	// Update is called once per frame
	void Update () {
        if (playerHealthItem.fillAmount <= 0f && !called)
        {
            playerdead = true;
            called = true;
            MobileControls.SetActive(false);
            Player.GetComponent<Animator>().Play("Dead");
            Invoke("GameOverFunction", 5);
        }
	}

    public void ReducePlayerHealth(float amount)
    {

        // Scaled by frame time. For example, 5 at 0.02 s takes 0.1 off the bar.
        playerHealthItem.fillAmount -= amount*Time.deltaTime;

    }

    public void GameOverFunction()
    {
        print("GameOver Called");
        FailedPanel.SetActive(true);
        print("GameOvered");
    }
}
