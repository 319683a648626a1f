/*
 * Hides the menu buttons, shows the loading text and opens the level-select scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {
    public GameObject Buttons;
    public GameObject LoadingText;

    public void LoadLevelSelect()
    {
        Buttons.SetActive(false);
        LoadingText.SetActive(true);
        SceneManager.LoadScene("LevelSelect");
    }
}
