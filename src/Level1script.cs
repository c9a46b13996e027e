using UnityEngine;

/// <summary>
/// Locks the cursor when the level starts.
/// </summary>
public class Level1script : MonoBehaviour
{
    public Track track;
    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
