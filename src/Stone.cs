/*
 * Moves the player to another scene when E is pressed while the cursor is over this object.
 * OnMouseEnter and OnMouseExit keep selected current. Update also needs a camera ray through the
 * cursor to hit a collider within interactionDistance, then stores new_pos under PlayerPrefs x, y,
 * z and loads nextScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stone : MonoBehaviour
{
    bool selected = false;
    private float interactionDistance = 3.0f; //how far we can interact with our object
    [SerializeField] public int nextScene;
    [SerializeField] public Vector3 new_pos; //new position for the player
    public Camera camera;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        if(Input.GetKeyDown(KeyCode.E) && selected)
        {
            // Example: with interactionDistance 3, a stone 5 units from the camera never passes
            // this check, even while hovered.
            if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, interactionDistance))
            {
                PlayerPrefs.SetFloat("x", new_pos.x);
                PlayerPrefs.SetFloat("y", new_pos.y);
                PlayerPrefs.SetFloat("z", new_pos.z);
                PlayerPrefs.Save();
                print("selected");
                SceneManager.LoadScene(nextScene);
            } 
        }
    }

    void OnMouseEnter()
    {
        selected = true;
    }

    void OnMouseExit()
    {
        selected = false;
    }
}
