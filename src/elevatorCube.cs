/*
 * Makes a cube that, when clicked from within 3 units, travels away from its base position and
 * back. Setup supplies the level, the base position and an integer distance, and Update picks the
 * direction from the level's minxaxis, then xaxis, else upward. The clicked flag blocks new trips
 * until MoveElevatorDown brings the cube back to basePos. Cutscene moves it separately by a set
 * height over a set time, outside that flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class elevatorCube : MonoBehaviour
{
    private float interactionDistance = 3f; 
    bool selected;
    Camera camera;
    LevelGenerator level;
    public Vector3 basePos;
    Transform cubeTransform;
    public float speed = 1f;
    public float delay;
    public float timer;
    bool clicked = false;
    int targetHeight;
    // Start is called before the first frame update
    void Start()
    {
        camera = (Camera)FindObjectOfType(typeof(Camera));
        cubeTransform = this.gameObject.GetComponent<Transform>();
    }

    void OnMouseEnter()
    {
        selected = true;
    }

    void OnMouseExit()
    {
        selected = false;
    }

    public void Setup(LevelGenerator my_level, float _x, float _y, float _z, int height)
    {
        level = my_level;
        basePos = new Vector3(_x, _y, _z);
        targetHeight = height;
    }

    public void Cutscene(float targetPosition, float time)
    {
        StartCoroutine(MoveCubeCutscene(targetPosition, time));
    }

    IEnumerator MoveCubeCutscene(float targetPos, float time)
    {
        float elapsedTime = 0f;
        Vector3 startpos = cubeTransform.position;
        // The target is relative to the cube's current position, not basePos, and the final
        // assignment places it exactly there, since the loop ends before the interpolation reaches
        // 1.
        Vector3 targetPosition = new Vector3(startpos.x, startpos.y + targetPos, startpos.z);
        while(elapsedTime < time)
        {
            cubeTransform.position = Vector3.Lerp(startpos, targetPosition, elapsedTime / time);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        cubeTransform.position = targetPosition;
    }

    /// <summary>
    /// Yielding on each nested StartCoroutine waits for it to finish, so the return trip starts
    /// only once the outward one arrives.
    /// </summary>
    IEnumerator MoveElevator()
    {
        yield return StartCoroutine(MoveElevatorUp());
        yield return StartCoroutine(MoveElevatorDown());

    }

    IEnumerator MoveElevatorUp()
    {
        // Example: basePos (2,0,5), targetHeight 3 and speed 1 give a target of (2,3,5), reached
        // in about 3 s. MoveTowards lands exactly on the target on its last step, so the loop's
        // inequality check ends.
        Vector3 target = new Vector3(basePos.x, basePos.y + targetHeight, basePos.z);
        while(cubeTransform.position != target)
        {
            float distanceToTravel = speed * Time.deltaTime;
            cubeTransform.position = Vector3.MoveTowards(cubeTransform.position, target, distanceToTravel);
            yield return null;
        }
    }
    IEnumerator MoveElevatorDown()
    {
        // The return heads to basePos, so a cube moved elsewhere, for example by Cutscene, ends
        // its trip at basePos.
        while(basePos != cubeTransform.position)
        {
            float distanceToTravel = speed * Time.deltaTime;
            cubeTransform.position = Vector3.MoveTowards(cubeTransform.position, basePos, distanceToTravel);
            yield return null;
        }
        // Because clicked is cleared only here, a click during either leg is ignored.
        clicked = false;
    }

    IEnumerator MoveElevatorMinX()
    {
        yield return StartCoroutine(MoveElevatorUpMinX());
        yield return StartCoroutine(MoveElevatorDown());

    }

    IEnumerator MoveElevatorUpMinX()
    {
        // Same as the upward leg but along negative x: basePos (2,0,5) with targetHeight 3 heads
        // to (-1,0,5).
        Vector3 target = new Vector3(basePos.x - targetHeight, basePos.y, basePos.z);
        while (cubeTransform.position != target)
        {
            float distanceToTravel = speed * Time.deltaTime;
            cubeTransform.position = Vector3.MoveTowards(cubeTransform.position, target, distanceToTravel);
            yield return null;
        }
    }

    IEnumerator MoveElevatorX()
    {
        yield return StartCoroutine(MoveElevatorUpX());
        yield return StartCoroutine(MoveElevatorDown());

    }

    IEnumerator MoveElevatorUpX()
    {
        Vector3 target = new Vector3(basePos.x + targetHeight, basePos.y, basePos.z);
        while (cubeTransform.position != target)
        {
            float distanceToTravel = speed * Time.deltaTime;
            cubeTransform.position = Vector3.MoveTowards(cubeTransform.position, target, distanceToTravel);
            yield return null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && selected)
        {
            print("clicked");
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out RaycastHit hit, interactionDistance))
            {
                print("click ok");
                if (!clicked)
                {
                    print("move elev");
                    clicked = true;
                    // minxaxis is checked first, so a level with both flags set moves along
                    // negative x.
                    if (level.minxaxis)
                    {
                         StartCoroutine(MoveElevatorMinX());
                    } else if (level.xaxis)
                    {
                        StartCoroutine(MoveElevatorX());
                    }
                    else 
                    {
                        StartCoroutine(MoveElevator());
                    }
                   
                }
            }
        }
    }
}
