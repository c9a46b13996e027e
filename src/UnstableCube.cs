using UnityEngine;

/// <summary>
/// Adds nothing; its empty Start and Update hide MovingCube's, so the deferred sink never starts.
/// </summary>
public class UnstableCube : MovingCube
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
}
