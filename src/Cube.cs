/*
 * Makes a grid cube that the player selects with the mouse. A left click within 2.5 units, when
 * the level's canClick allows the cube's position, turns it red and reports its x, z, y indices to
 * LevelGenerator.Marked, and a right click undoes both. Setup must run before any click, because
 * it supplies the level and the indices. The cube also keeps a short list of vectors that
 * addHolded compares and that can trigger an Unmarked report.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cube : MonoBehaviour
{
    private float interactionDistance = 2.5f;
    private Camera camera;
    private Color color;
    private Renderer cubeRenderer;
    private Transform cubeTransform;
    private bool selected;
    private LevelGenerator level;
    List<Vector3> holdedCubes = new List<Vector3>();
    private bool clicked = false;
    int x;
    int y;
    int z;
    public Vector3 basePos;

    // Start is called before the first frame update
    void Start()
    {
        cubeRenderer = this.gameObject.GetComponent<Renderer>();
        cubeTransform = this.gameObject.GetComponent<Transform>();
        camera = (Camera) FindObjectOfType(typeof(Camera));
        // Reading material here gives this renderer its own material instance, and the colour
        // saved is what DefaultColor and a right click restore.
        color = cubeRenderer.material.color;
    }

    public bool GetClicked()
    {
        return clicked;
    }

    void OnMouseEnter()
    {
        selected = true;
    }

    void OnMouseExit()
    {
        selected = false;
    }

    public void DefaultColor()
    {
        cubeRenderer.material.color = color;
        clicked = false;
    }

    public void Setup(LevelGenerator my_level, int _x, int _y, int _z)
    {
        level = my_level;
        x = _x;
        z = _z;
        y = _y;

        basePos = new Vector3(_x, _y, _z);
    }

    /// <summary>
    /// With one stored vector, a new one with the same x and y replaces it silently; a different
    /// one, or any list already holding two or more, reports Unmarked and appends. Example: stored
    /// (1,2,0) and new (1,2,5) leaves [(1,2,5)]; new (3,2,0) calls Unmarked and leaves
    /// [(1,2,0),(3,2,0)].
    /// </summary>
    public void addHolded(Vector3 v)
    {
        if (holdedCubes.Count == 0) // List empty
        {
            holdedCubes.Add(v);
            return;
        }
        if(holdedCubes.Count == 1) // list has one
        {
            Vector3 old = holdedCubes[0];
            if(old.x == v.x && old.y == v.y) // new value green, no need to remove
            {
                holdedCubes.Clear();
                holdedCubes.Add(v);
                return;
            }
            else // new value red, remove and add new
            {
                level.Unmarked(x, z, y); // remove if wrong
                holdedCubes.Add(v);
                return;
            }
        }
        else // List has 2
        {
            level.Unmarked(x,z, y); // remove if wrong
            holdedCubes.Add(v);
            return;
        }
    }

    public List<Vector3> getHolded()
    {
        return holdedCubes;
    }

    public void deleteHolded()
    {
        holdedCubes.Clear();
    }

    /// <summary>
    /// Sets the red, clicked look without calling Marked, so the level is not told about this
    /// click.
    /// </summary>
    public void doClick()
    {
        clicked = true;
        cubeRenderer.material.color = Color.red;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && selected)
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out RaycastHit hit, interactionDistance) && level.canClick(cubeTransform.position) && !clicked)
            {
                clicked = true;
                cubeRenderer.material.color = Color.red;
                level.Marked(x, z, y);
            }
        }

        if (Input.GetMouseButtonDown(1) && selected && clicked)
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out RaycastHit hit, interactionDistance) && level.canClick(cubeTransform.position) && clicked)
            {
                clicked = false;
                cubeRenderer.material.color = color;
                level.Unmarked(x, z, y);
            }
           
        }
    }
}
