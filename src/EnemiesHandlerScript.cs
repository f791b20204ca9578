/*
 * Holds the chasing enemies and lets other code deactivate all of them at once through Reset on a
 * scene instance found by name.
 */
using UnityEngine;

public class EnemiesHandlerScript : MonoBehaviour
{
    static EnemiesHandlerScript instance;

    public static EnemiesHandlerScript Instance
    {
        get
        {
            // The scene is searched by object name only while no instance is cached; the found
            // component is then reused.
            if (instance == null && GameObject.Find("EnemiesHandlerScript") != null)
            {
                instance = GameObject.Find("EnemiesHandlerScript").GetComponent<EnemiesHandlerScript>();
            }
            return instance;
        }
    }

    // The enemies chasing the runner.
    public GameObject[] enemies;

    // Takes the chasing enemies out of play.
    public void Reset()
    {
        foreach (GameObject enemy in enemies)
        {
            enemy.SetActive(false);
        }
    }
}
