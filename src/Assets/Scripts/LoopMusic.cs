/*
 * Keeps one music object alive across scene loads; a copy that arrives while another object tagged
 * Music exists destroys itself.
 */
using UnityEngine;

public class LoopMusic : MonoBehaviour
{

    void Awake()
    {
        if (GameObject.FindGameObjectsWithTag("Music").Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(transform.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
