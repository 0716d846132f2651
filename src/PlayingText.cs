/*
 * Types message[0] into a Text one letter every 0.1 seconds. Once the full message is shown, it
 * sets the time scale to zero, freezing the game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayingText : MonoBehaviour {

	// Use this for initialization
    public string[] message;
    string currentWord;
    public float letterPause;
    public Text myText;
    public static bool Checkjoystick;
    public static bool hideEverything;
    int i;

    void Start()
    {
        // This overrides any value set in the Inspector.
        letterPause = 0.1f;

        i = 0;

        StartCoroutine(TypeText());

    }

    void Update()
    {
        myText.text = currentWord;
    }

    IEnumerator TypeText()
    {

        print("TypeText Called");
        foreach (char letter in message[i].ToCharArray())
        {
            yield return new WaitForSeconds(letterPause);
            currentWord += letter;

            // For example, a ten-letter message freezes the game after about one second.
            if (currentWord.Length == message[i].Length)
            {
                Time.timeScale = 0;
            }
           
        }
        
        yield return 0;

    }
}
