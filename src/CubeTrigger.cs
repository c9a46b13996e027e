/*
 * Tracks whether an object tagged Player is inside this trigger collider, setting playerOn on
 * entry and clearing it on exit, with a console print each time.
 */
using UnityEngine;

public class CubeTrigger : MonoBehaviour
{
    public bool playerOn;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerOn = true;
            print("player in");
        }

    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerOn = false;
            print("player out");
        }

    }
}
