/*
 * Marks the level as passed when an object tagged Ball enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoalChecker : MonoBehaviour {

    void OnTriggerEnter2D (Collider2D other)
    {
        if(other.tag == "Ball")
        {
            Globals.LevelPassed = true;
        }
    }
}
