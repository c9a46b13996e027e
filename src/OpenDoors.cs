using UnityEngine;

/// <summary>
/// Door whose material slot 2 shows red while closed and green once it may open; the renderer needs
/// at least three materials.
/// </summary>
public class OpenDoors : MonoBehaviour
{
    private int index = 2;
    private Renderer renderer;
    public Material greenMat;
    public Material redMat;

    public bool canOpen;
    private bool isRed;

    void Start()
    {
        renderer = gameObject.GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Red is set once while canOpen is false, so the door stays red until changeMatToGreen is
        // called.
        if(!canOpen && !isRed)
        {
            changeMatToRed();
        }
    }

    public void changeMatToGreen()
    {
        canOpen = true;
        isRed = false;
        // Renderer.materials returns a copy; the array must be assigned back for the change to
        // show.
        Material[] materials = renderer.materials;
        materials[index] = greenMat;
        renderer.materials = materials;
    }

    public void changeMatToRed()
    {
        canOpen = false;
        isRed = true;
        Material[] materials = renderer.materials;
        materials[index] = redMat;
        renderer.materials = materials;
    }
}
