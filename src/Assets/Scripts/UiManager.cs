/*
 * Runs a level's start and end. Start clears the shared level flags, shows the flap limits for
 * each medal and preloads an interstitial ad. On the first frame a pass or failure flag is set,
 * Update starts a delayed coroutine that shows the win or lose panel. Winning picks a medal from
 * the flap count and saves the best star count and a passed flag under the scene name, which
 * LevelButton reads. The buttons reload the level, return to level select or advance to the next
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class UiManager : MonoBehaviour {

    public int FlapsForGold;
    public int FlapsForSilver;
    public int FlapsForBronze;

    public Text GoldFlapText;
    public Text SilverFlapText;
    public Text BronzeFlapText;

    public GameObject MedalStats;

    public GameObject WinPanel;
    public GameObject LosePanel;

    int endOnce;

    public Sprite GoldMedal;
    public Sprite SilverMedal;
    public Sprite BronzeMedal;
    public Image Medal;
    int FlapsCounted;
    int StarsReported;
    public GameObject LeftButt;
    public GameObject RightButt;
    public GameObject Medals;
    public GameObject MenuButtonBack;

    // Use this for initialization
    void Start () {
        // These flags live on a type and outlast scene loads, so they must be cleared here or a
        // restarted level would end at once.
        Globals.LevelPassed = false;
        Globals.LevelFailed = false;
        Globals.Shake = false;

        GoldFlapText.text = FlapsForGold.ToString();
        SilverFlapText.text = FlapsForSilver.ToString();
        BronzeFlapText.text = FlapsForBronze.ToString();

        AdmobAd.Instance().LoadInterstitialAd(true);
    }
	
	// Update is called once per frame
	void Update () {

        // The count is copied every frame, so the medal uses the value from the frame the
        // coroutine resumes.
        FlapsCounted = FlappyScript.FlapCount;

        if (Globals.LevelPassed == true && endOnce == 0)
        {
            endOnce = 1;
            StartCoroutine(WinLevel());
        }

        if (Globals.LevelFailed == true && endOnce == 0)
        {
            endOnce = 1;
            StartCoroutine(FailLevel());
        }

    }

    IEnumerator WinLevel()
    {
        yield return new WaitForSeconds(1.5f);

        // Every second finished level, won or lost, shows an ad and resets the counter.
        Globals.AdCounter += 1;

        if(Globals.AdCounter >= 2)
        {
            AdmobAd.Instance().ShowInterstitialAd();
            Globals.AdCounter = 0;
        }

        MedalStats.SetActive(false);
        WinPanel.SetActive(true);
        MenuButtonBack.SetActive(false);

        // With gold 5 and silver 8: 4 flaps gives gold and 3 stars, 7 gives silver and 2, and 9
        // gives bronze and 1. This assumes FlapsForGold is below FlapsForSilver, since a later
        // branch overwrites an earlier one.
        if (FlapsCounted <= FlapsForGold)
        {
            Medal.sprite = GoldMedal;
            StarsReported = 3;
        }

        if (FlapsCounted > FlapsForGold && FlapsCounted <= FlapsForSilver)
        {
            Medal.sprite = SilverMedal;
            StarsReported = 2;
        }

        if (FlapsCounted > FlapsForSilver)
        {
            Medal.sprite = BronzeMedal;
            StarsReported = 1;
        }

        // Only raises the saved stars, so a worse replay keeps the earlier best.
        if (PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Stars") <= StarsReported)
        {
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Stars", StarsReported);
        }

        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Passed", 1);
    }

    IEnumerator FailLevel()
    {
        yield return new WaitForSeconds(2);


        Globals.AdCounter += 1;

        if (Globals.AdCounter >= 2)
        {
            AdmobAd.Instance().ShowInterstitialAd();
            Globals.AdCounter = 0; 
        }

        MedalStats.SetActive(false);
        LosePanel.SetActive(true);
        MenuButtonBack.SetActive(false);
    }

    public void RestartLevel()
    {

        WinPanel.SetActive(false);
        LosePanel.SetActive(false);

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void LoadLevelSelect()
    {
        LeftButt.SetActive(false);
        RightButt.SetActive(false);
        Medals.SetActive(false);
        WinPanel.SetActive(false);
        LosePanel.SetActive(false);

        SceneManager.LoadScene("LevelSelect");

    }

    public void LoadNextLevel()
    {
        WinPanel.SetActive(false);
        LosePanel.SetActive(false);

        // Scenes with build index below 11 advance to the next index; index 11 and above returns
        // to level select.
        if (SceneManager.GetActiveScene().buildIndex < 11)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        else
        {

            SceneManager.LoadScene("LevelSelect");
        }
    }
}
