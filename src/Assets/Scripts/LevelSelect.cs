/*
 * Switches the level-select screen to its loading view once LevelButton sets the static Loading
 * flag to 1, and returns to the menu on request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelect : MonoBehaviour
{
    public GameObject ScrollMenu;
    public GameObject LoadingText;
    public GameObject MenuButton;

    public static int Loading = 0;
    // Use this for initialization
    void Start()
    {
        Loading = 0;
        
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    // Update is called once per frame
    void Update()
    {
        if (Loading == 1)
        {
            // Moving to 2 stops the panels from being toggled again on later frames.
            Loading = 2;
            ScrollMenu.SetActive(false);
            LoadingText.SetActive(true);
            MenuButton.SetActive(false);
        }
        
    }
}
