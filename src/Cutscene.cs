/*
 * Runs a one-time level transition when Make is called: the done flag lets only the first call
 * start a coroutine, and the xaxis flag of levelgen2's LevelGenerator picks which one. Both
 * coroutines fade in every object in floord, each of which needs an Invisible component, reveal
 * the next level and delete levelgen1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cutscene : MonoBehaviour
{
    [SerializeField] public GameObject levelgen1;
    [SerializeField] public GameObject levelgen2;
    [SerializeField] public GameObject levelgen3;
    [SerializeField] public GameObject button;
    [SerializeField] public List<GameObject> floord;
    [SerializeField] public GameObject player;
    [SerializeField] public int moveup;

    bool done;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Make()
    {
        if (!done)
        {
            done = true;
            if (levelgen2.GetComponent<LevelGenerator>().xaxis)
            {
                StartCoroutine(WaitX());
            } else
            {
                StartCoroutine(Wait());
            }
        }
    }

    IEnumerator Wait()
    {
        // The 3 second wait below matches this 3 second move, so levelgen1 finishes rising by
        // moveup before the floor appears and the level is deleted.
        levelgen1.GetComponent<LevelGenerator>().moveInCutscene(moveup, 3f);

        yield return new WaitForSeconds(3f);

        foreach (GameObject i in floord)
        {
            i.GetComponent<Invisible>().fadeInObject();
        }
        levelgen2.GetComponent<LevelGenerator>().makeVisibleMoving();
        levelgen1.GetComponent<LevelGenerator>().deleteLevel();

    }

    IEnumerator WaitX()
    {
        yield return new WaitForSeconds(1f);

        foreach (GameObject i in floord)
        {
            i.GetComponent<Invisible>().fadeInObject();
        }
        levelgen2.GetComponent<LevelGenerator>().makeVisibleInteract();
        levelgen3.GetComponent<LevelGenerator>().makeVisibleInteractMinX();
        levelgen1.GetComponent<LevelGenerator>().deleteLevel();

    }
}
