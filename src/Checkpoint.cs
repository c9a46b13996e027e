using UnityEngine;

/// <summary>
/// Reports the player passing through to the Track given by SetTrackCheckpoints.
/// </summary>
public class Checkpoint : MonoBehaviour
{
    Track track;
    Transform transform;
    public Vector3 pos;

    // Start is called before the first frame update
    void Start()
    {
        transform = this.gameObject.GetComponent<Transform>();
        // Stores the start position so it can be read later without the transform.
        pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Track must be set before the player enters, or this call throws.
            track.PlayerThroughCheck(this);
        }
    }

    public void SetTrackCheckpoints(Track track)
    {
        this.track = track;
    }
}
