/*
 * Animates level cubes. LevelGenerator hands each cube its world base position, grid position and
 * unstable flag through Setup. MoveUp shifts the cube along an axis picked by the level's flags
 * and adds to ups. A stable cube also moves arrayPos.z, while an unstable cube sets doCor so that
 * Update starts a coroutine that slides it back to basePos after six seconds. MoveDown undoes the
 * accumulated raise. The marked list holds player mark positions, with no duplicates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MovingCube : MonoBehaviour
{

    List<Vector3> markedCubes = new List<Vector3>();//a list of all cubes notes on which players have placed marks.

    /// <summary>
    /// Total raise since the last MoveDown, which subtracts it and then sets it back to zero.
    /// </summary>
    private int ups;

    private LevelGenerator level;

    private Transform cubeTransform;

    public float speed = 1;

    public Vector3 basePos;

    private Material mat;
    private Renderer cubeRenderer;

    private bool unstable;

    public float delay;

    public float timer;

    public Vector3 arrayPos;

    /// <summary>
    /// MoveUp sets this flag and Update consumes it, so the sink coroutine is started from Update.
    /// </summary>
    private bool doCor = false;

    private Coroutine sink;

    public GameObject childTrigger;

    // Start is called before the first frame update
    void Start()
    {

        cubeTransform = gameObject.GetComponent<Transform>();

        cubeRenderer = gameObject.GetComponent<Renderer>();

        mat = cubeRenderer.material;

        // The first child must carry the CubeTrigger that Playeroncube reads.
        childTrigger = transform.GetChild(0).gameObject;

    }

    // Update is called once per frame
    void Update()
    {
        if (doCor)
        {
            // A new lift restarts the sink, so only one runs at a time.
            if (sink != null)
                StopCoroutine(sink);
            sink = StartCoroutine(UnstableDown());
            doCor = false;
        }
    }

    public bool Playeroncube()
    {
        return childTrigger.GetComponent<CubeTrigger>().playerOn;
    }

    public void Cutscene(float targetPosition,float time)
    {
        StartCoroutine(MoveCubeCutscene(targetPosition,time));
    }

    //move the cube up once the player has moved up to it.
    private IEnumerator MoveCubeCutscene(float targetPos,float time)
    {
        float elapsedTime = 0;

        Vector3 startpos = cubeTransform.position;

        Vector3 targetPosition = new Vector3(startpos.x, startpos.y + targetPos, startpos.z);

        while (elapsedTime < time)
        {
            // Example: with time 2 and elapsed 0.5, t is 0.25, a quarter of the way. The
            // assignment after the loop snaps to the exact target.
            cubeTransform.position = Vector3.Lerp(startpos, targetPosition, (elapsedTime / time));
            elapsedTime += Time.deltaTime;

            yield return null;
        }

        cubeTransform.position = targetPosition;
    }



    //Brings the cube down after 6 seconds if it is unstable
    private IEnumerator UnstableDown()
    {
        yield return new WaitForSeconds(6);

        // MoveTowards lands exactly on basePos once within one step, so this exact comparison
        // ends. Example: speed 1 at 60 fps moves about 0.0167 per frame, so a 3-unit drop takes
        // about 3 seconds.
        while (basePos != cubeTransform.position)
        {
            var step = speed * Time.deltaTime;
            cubeTransform.position = Vector3.MoveTowards(cubeTransform.position, basePos,step);
            yield return null;
        }

        // Takes the first recorded mark and passes its components to Unmarked in x, z, y order.
        Vector3 cubeMarked = markedCubes[0];
        level.Unmarked((int)cubeMarked.x, (int)cubeMarked.z, (int)cubeMarked.y);
    }

    public void Setup(LevelGenerator my_level, float _x, float _y, float _z, int x, int y, int z, bool unstab)
    {
        level = my_level;
        basePos = new Vector3(_x, _y, _z);
        arrayPos = new Vector3(x, y, z);
        unstable = unstab;
    }

    public void MoveUpInCutscene(float floor,int sec)
    {
    }

    public void MoveUp(int up)
    {
        // The first true flag decides the direction: zaxis lowers along y, thirdaxis moves +z,
        // minxaxis −x, xaxis +x, and otherwise +y.
        if(level.zaxis)
            cubeTransform.position = cubeTransform.position - new Vector3(0, up, 0);
        else if (level.thirdaxis)
            cubeTransform.position = cubeTransform.position + new Vector3(0, 0, up);
        else if (level.minxaxis)
        {
            cubeTransform.position = cubeTransform.position - new Vector3(up, 0, 0);
        }
        else if (level.xaxis)
        {
            cubeTransform.position = cubeTransform.position + new Vector3(up, 0, 0);
        }
        else
            cubeTransform.position = cubeTransform.position + new Vector3(0,up,0);

        // ups counts total raise so MoveDown can undo it; stable cubes also move arrayPos.z with it.
        ups += up;
        if (unstable)
        {
            doCor = true;
        }
        else
            arrayPos.z += up;
    }

    public void MoveDown()
    {
        if (!unstable)
        {
            // A stable cube snaps straight to basePos. An unstable cube only subtracts ups along
            // y, and only while it is away from base.
            cubeTransform.position = basePos;
            arrayPos.z -= ups;
        }
        else if(cubeTransform.position != basePos)
            cubeTransform.position = cubeTransform.position - new Vector3(0,ups, 0);
        ups = 0;
    }

    public void addMarked(Vector3 v)
    {
        // A position already present is ignored, so each position appears at most once.
        if (!markedCubes.Contains(v))
        {
            markedCubes.Add(v);
        }
    }

    public List<Vector3> getMarked()
    {
        return markedCubes;
    }

    public void deleteMarked(int x, int y, int z)
    {
        if (markedCubes.Contains(new Vector3(x, y, z)))
        {
            markedCubes.Remove(new Vector3(x, y, z));
        }
    }

    public void deleteAllMarked()
    {
        markedCubes.Clear();
    }

    public int get_up()
    {
        return ups;
    }

}
