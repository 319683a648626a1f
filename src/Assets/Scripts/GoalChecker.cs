using UnityEngine;
using UnityEngine.SceneManagement;

public class GoalChecker : MonoBehaviour {

    void OnTriggerEnter2D (Collider2D thing)
    {
        if(thing.tag == "Ball")
        {
            Globals.LevelPassed = true;
        }
    }
}
