using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DeathChecker : MonoBehaviour {
    int dieOnce;
    public GameObject OutOfBoundsText;
    public GameObject Flash;

    void OnCollisionEnter2D (Collision2D thing)
    {
        if (thing.gameObject.tag == "Spike" && dieOnce == 0)
        {
            dieOnce = 1;
            GetComponent<AudioSource>().Play();
            Globals.LevelFailed = true;
            Globals.Shake = true;
            Flash.SetActive(true);
        }
    }

    void OnTriggerEnter2D (Collider2D thing)
    {

        if (thing.tag == "Out" && dieOnce == 0)
        {
            dieOnce = 1;
            GetComponent<AudioSource>().Play();
            Globals.LevelFailed = true;
            OutOfBoundsText.SetActive(true);
            Globals.Shake = true;
            Flash.SetActive(true);
        }

    }
}
