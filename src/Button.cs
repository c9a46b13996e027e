/*
 * Makes a clickable button that, while the mouse is over it and the player stands on the ground,
 * plays its press animation, turns green, tells a linked door set to turn green and can start a
 * cutscene object. OnMouseEnter and OnMouseExit keep the selected flag that Update checks before
 * any raycast. The green flag is private and only ever set to true, so once reached it stays
 * readable through isGreen.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    private float interactionDistance = 0.5f;
    private bool selected;
    public Animator buttonAnim;
    public Material greenMat;
    public Material redMat;
    private Renderer buttonRenderer;
    public GameObject player;
    bool green = false;
    public GameObject doors;
    public bool cutscene;
    public GameObject cutsceneObject;
    // Start is called before the first frame update
    void Start()
    {
        buttonRenderer = this.gameObject.GetComponent<Renderer>();
    }

    void OnMouseEnter()
    {
        selected = true;
    }

    void OnMouseExit()
    {
        selected = false;
    }
    public bool isGreen()
    {
        return green;
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && selected)
        {
            bool grounded = player.GetComponent<FirstPersonController>().grounded();
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // The ray only has to hit some collider within 0.5 units of the main camera; which
            // object it hits is not checked, so selected is what ties the click to this button.
            if (Physics.Raycast(ray, out RaycastHit hit, interactionDistance) && grounded) {
                

                buttonAnim.SetTrigger("clicked");
                
                buttonRenderer.material = greenMat;
                if (doors != null)
                {
                    doors.GetComponent<OpenDoors>().changeMatToGreen();
                }
                green = true;
                if (cutscene)
                {
                    // Make, of Cutscene or CutsceneThird, guards itself, so clicking again does not
                    // replay the sequence.
                    cutsceneObject.SendMessage("Make");
                }
            }
        }

        // Release plays the stopclicked trigger under the same grounded and distance checks, so a
        // release made out of range plays no trigger.
        if (Input.GetMouseButtonUp(0) && selected)
        {
            bool grounded = player.GetComponent<FirstPersonController>().grounded();
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out RaycastHit hit, interactionDistance) && grounded)
            {


                buttonAnim.SetTrigger("stopclicked");

            }
        }
    }
}
