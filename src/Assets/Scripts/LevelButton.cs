/*
 * Sets up one level-select button from saved progress. The level number comes from the object's
 * name. The button is usable only if the previous level was passed, and level 1 is always usable.
 * The three star buttons light up to match the saved star count. LoadLevel flags the loading state
 * and opens the scene named Level plus the number.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelButton : MonoBehaviour {

	public int ThisLevelNumber;
	public int CheckUnlockedNumber;
	public Text LevelNUmberText;
    public UnityEngine.UI.Button Star1;
    public UnityEngine.UI.Button Star2;
    public UnityEngine.UI.Button Star3;

    void Start () {
		// The object name must be a plain integer such as 3, or int.Parse throws.
		ThisLevelNumber = int.Parse(this.gameObject.name);
        CheckUnlockedNumber = ThisLevelNumber - 1;
		

		if (CheckUnlockedNumber == 0) {
			GetComponent<UnityEngine.UI.Button> ().interactable = true;
		}

		// For level 3 this reads Level2Passed, which UiManager sets to 1 when scene Level2 is won;
		// a missing key reads as 0, so unplayed levels start locked.
		if (PlayerPrefs.GetInt ("Level" + CheckUnlockedNumber + "Passed") == 0 && CheckUnlockedNumber > 0) {
			GetComponent<UnityEngine.UI.Button> ().interactable = false;
		}
		if (PlayerPrefs.GetInt ("Level" + CheckUnlockedNumber + "Passed") == 1  && CheckUnlockedNumber > 0) {
			GetComponent<UnityEngine.UI.Button> ().interactable = true;
		}

        // Star counts outside 0 to 3 match none of these branches and leave the star buttons as
        // they were.
        if (PlayerPrefs.GetInt("Level" + this.gameObject.name + "Stars") == 0)
        {
            Star1.interactable = false;
            Star2.interactable = false;
            Star3.interactable = false;
        }
        if (PlayerPrefs.GetInt("Level" + this.gameObject.name + "Stars") == 1)
        {
            Star1.interactable = true;
            Star2.interactable = false;
            Star3.interactable = false;
        }
        if (PlayerPrefs.GetInt("Level" + this.gameObject.name + "Stars") == 2)
        {
            Star1.interactable = true;
            Star2.interactable = true;
            Star3.interactable = false;
        }
        if (PlayerPrefs.GetInt("Level" + this.gameObject.name + "Stars") == 3)
        {
            Star1.interactable = true;
            Star2.interactable = true;
            Star3.interactable = true;
        }


    }
	
	public void LoadLevel(){
        LevelSelect.Loading = 1;
        SceneManager.LoadScene("Level" + ThisLevelNumber);
	}

	// Update is called once per frame
	void Update () {
		LevelNUmberText.text = ThisLevelNumber.ToString ();
	}
}
