/*
 * Plays the door Animator's open trigger when the player enters this trigger and close when they
 * leave, each only if mydoors' OpenDoors.canOpen is true at that moment.
 */
using UnityEngine;

public class Doors : MonoBehaviour
{
     public GameObject mydoors;
    public Animator doorAnim;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && mydoors.GetComponent<OpenDoors>().canOpen)
        {
            doorAnim.SetTrigger("open");
        }
        

    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && mydoors.GetComponent<OpenDoors>().canOpen)
        {
            doorAnim.SetTrigger("close");
        }

    }
}
