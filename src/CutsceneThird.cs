/*
 * Runs a one-time transition when Make is first called: after one second it fades in each floord
 * object through its Invisible component, makes levelgen2's level visible and interactive, then
 * deletes levelgen1's level; the done flag ignores later calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutsceneThird : MonoBehaviour
{
    [SerializeField] public GameObject levelgen1;
    [SerializeField] public GameObject levelgen2;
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
            StartCoroutine(Wait());
        

           
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1f);

        foreach (GameObject i in floord)
        {
            i.GetComponent<Invisible>().fadeInObject();
        }
        levelgen2.GetComponent<LevelGenerator>().makeVisibleInteract();
        levelgen1.GetComponent<LevelGenerator>().deleteLevel();

    }

}
