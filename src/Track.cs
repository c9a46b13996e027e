using System.Collections.Generic;
using UnityEngine;

public class Track : MonoBehaviour
{
    private List<Checkpoint> checkpointList = new List<Checkpoint>();
    public Checkpoint check;

    /// <summary>
    /// Expects a child named "Checkpoints" whose children each have a Checkpoint component;
    /// otherwise Find or the call throws.
    /// </summary>
    private void Awake()
    {
        //For every checkpoint in Track, add the checkpoint to the list
        foreach (Transform checkpointTransform in transform.Find("Checkpoints"))
        {
            Checkpoint checkpoint = checkpointTransform.GetComponent<Checkpoint>();
            checkpoint.SetTrackCheckpoints(this);
            checkpointList.Add(checkpoint);
        }


        
    }

    //If player passes through the checkpoint, make the checkpoints parameter that checkpoint, and save its position as the respawn point. 
    public void PlayerThroughCheck(Checkpoint checkpoint)
    {
        // The latest checkpoint passed always wins, even one earlier in the list, since the
        // respawn is simply overwritten.
        check = checkpoint;

        print(checkpointList.IndexOf(checkpoint));

        PlayerPrefs.SetFloat("x", checkpoint.pos.x);
        PlayerPrefs.SetFloat("y", checkpoint.pos.y);
        PlayerPrefs.SetFloat("z", checkpoint.pos.z);
        PlayerPrefs.Save();
    }
}
