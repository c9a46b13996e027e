/*
 * Builds a 3D puzzle grid of cube prefabs from a text asset and runs the lifting logic when the
 * player marks two cubes. Start reads the grid size and picks one of five placement methods from
 * the asset's name. It then fills levelArray, which stays indexed by file coordinates [x, row,
 * layer] even though each placement method maps them to world space differently. Marked collects
 * two marks, then ControlMove looks for a MovingCube below either free corner of the rectangle
 * they span and raises it; Unmarked and justUnmark undo that bookkeeping. Hidden cells are
 * recorded in lists and instantiated later by the makeVisible methods, and moveInCutscene drives
 * every tracked moving and elevator cube.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelGenerator : MonoBehaviour {


	/// <summary>
	/// Array positions (x, row, layer) of the interacting cubes marked so far; ControlMove reads
	/// the first two entries, and the list is cleared on the first Marked call after marked has
	/// dropped to 0.
	/// </summary>
	List<Vector3> markedCubes = new List<Vector3>();
	/// <summary>
	/// Passed unchanged to every elevatorCube.Setup call.
	/// </summary>
	[SerializeField] private int targetHeight;
	/// <summary>
	/// Every moving and unstable cube created, including ones revealed later; moveInCutscene
	/// iterates this list and elevatorcubes.
	/// </summary>
	List<GameObject> movingcubes = new List<GameObject>();
	List<GameObject> elevatorcubes = new List<GameObject>();

    /// <summary>
    /// Cells whose digit hides a cube at load time (7 here, 6 and 3 below, 8 in the X placements);
    /// the cell stays null until a makeVisible method instantiates it at the stored array position.
    /// </summary>
    List<Vector3> invisibleelevator = new List<Vector3>();
	List<Vector3> invisibleunstable = new List<Vector3>();
	List<Vector3> invisibleinteract = new List<Vector3>();
	List<Vector3> invisiblemoving = new List<Vector3>();
	public TextAsset levelText;
	public Vector3 startPosition;

	public GameObject movingPrefab;
	public GameObject interactingPrefab;
	public GameObject unstablePrefab;
	public GameObject elevatorPrefab;
    public GameObject player;

	/// <summary>
	/// Indexed [x, row, layer] in file coordinates whatever placement method was used, bounded by
	/// width, height and rows; empty cells are null.
	/// </summary>
	public GameObject[,,] levelArray;
    /// <summary>
    /// Orientation flags set in Start from the asset name; if several were set, the first in the
    /// order zaxis, thirdaxis, minxaxis, xaxis decides the placement method.
    /// </summary>
    public bool zaxis = false;
	public bool thirdaxis = false;
	public bool xaxis = false;
    public bool minxaxis = false;
	/// <summary>
	/// marked counts marks collected toward the current pair; found records whether the last
	/// ControlMove lifted a cube or was blocked by the player, and decides whether the old marks
	/// are recolored on the next mark.
	/// </summary>
	int width, height, rows, marked;
	bool found = false;




    // Start is called before the first frame update
    void Start() {
        // Only these exact asset names select a non-default placement; any other name uses
        // PlaceCube.
        if (levelText.name == "section3.1") zaxis = true;
		if (levelText.name == "section3.2") { print("third"); 
		thirdaxis = true; }
		if (levelText.name == "section3.3" || levelText.name == "section3.4" || levelText.name == "section3.7") minxaxis = true;
		if (levelText.name == "section3.5" || levelText.name == "section3.6") xaxis = true;


        // Size digits are read from fixed character positions 0-1, 4-5 and 8-9, so each value must
        // be exactly two digits; a non-digit there makes int.Parse throw.
        string widthText = "" + levelText.text[0] + levelText.text[1];
        width = int.Parse(widthText);

        string heightText = "" + levelText.text[4] + levelText.text[5];
        height = int.Parse(heightText);

        string rowsText = "" + levelText.text[8] + levelText.text[9];
        rows = int.Parse(rowsText);
		
		levelArray = new GameObject[width, height, rows];

        string[] lines = levelText.text.Split('\n');

		int linenumber = 3;
		for(int z = 0; z < rows; z++) {
			for(int y = 0; y < height; y++) {
				string line = lines[linenumber];
				linenumber++;
				char[] symbols = line.ToCharArray();
				for(int x = 0; x < width; x++) {
					char currentObject = symbols[x];
					// Each character must be a single digit; the placement methods parse it and
					// choose the prefab.
					if (zaxis) PlaceCubeZ(currentObject, x, y, z);
					else if (thirdaxis) PlaceCubeT(currentObject, x, y, z);
					else if (minxaxis) PlaceCubeMinX(currentObject, x, y, z);
					else if (xaxis) PlaceCubeX(currentObject, x, y, z);
                    else PlaceCube(currentObject, x, y, z);
				}
			}
		}
		Cursor.visible = true;
	}

   

	 
    // Update is called once per frame
    void Update() {

    }

	/// <summary>
	/// Creates objects for digits 1 and 2 only; rows run along world +z and each layer sits one
	/// unit lower, so world = (start.x - x, start.y - layer, start.z + row). Any other digit leaves
	/// the cell null, and a non-digit character makes int.Parse throw.
	/// </summary>
	public void PlaceCubeZ(char symbol, int xPosition, int yPosition, int zPosition) {
		switch(int.Parse(symbol.ToString())) {
			case 1:
				levelArray[xPosition, yPosition, zPosition] = Instantiate(interactingPrefab, new Vector3(startPosition.x - xPosition, startPosition.y - zPosition, startPosition.z + yPosition), Quaternion.identity);
				// Cube receives only array indices, while MovingCube also receives its world
				// position; the trailing false separates it from the unstable variant.
				levelArray[xPosition, yPosition, zPosition].GetComponent<Cube>().Setup(this, xPosition, yPosition, zPosition);
				break;
			case 2:
				levelArray[xPosition, yPosition, zPosition] = Instantiate(movingPrefab, new Vector3(startPosition.x - xPosition, startPosition.y - zPosition, startPosition.z + yPosition), Quaternion.identity);
				levelArray[xPosition, yPosition, zPosition].GetComponent<MovingCube>().Setup(this, startPosition.x - xPosition, startPosition.y - zPosition, startPosition.z + yPosition, xPosition, yPosition, zPosition,false);
				movingcubes.Add(levelArray[xPosition, yPosition, zPosition]);
				break;
			default:
				levelArray[xPosition, yPosition, zPosition] = null;
				break;
		}
	}
	/// <summary>
	/// Layers advance along world +x and rows run downward: world = (start.x + layer, start.y -
	/// row, start.z + x). Handles digits 1, 2, 5 and 8; digit 8 is only recorded in
	/// invisibleinteract, to be created later by makeVisibleInteract with this same mapping.
	/// </summary>
	public void PlaceCubeX(char symbol, int xPosition, int yPosition, int zPosition) {
		switch(int.Parse(symbol.ToString())) {
			case 1:
				levelArray[xPosition, yPosition, zPosition] = Instantiate(interactingPrefab, new Vector3(startPosition.x + zPosition, startPosition.y - yPosition, startPosition.z + xPosition), Quaternion.identity);
				levelArray[xPosition, yPosition, zPosition].GetComponent<Cube>().Setup(this, xPosition, yPosition, zPosition);
				break;
			case 2:
				levelArray[xPosition, yPosition, zPosition] = Instantiate(movingPrefab, new Vector3(startPosition.x + zPosition, startPosition.y - yPosition, startPosition.z + xPosition), Quaternion.identity);
				levelArray[xPosition, yPosition, zPosition].GetComponent<MovingCube>().Setup(this, startPosition.x + zPosition, startPosition.y - yPosition, startPosition.z + xPosition, xPosition, yPosition, zPosition,false);
				movingcubes.Add(levelArray[xPosition, yPosition, zPosition]);
				break;
			case 8:
				invisibleinteract.Add(new Vector3(xPosition, yPosition, zPosition));
				levelArray[xPosition, yPosition, zPosition] = null;
				break;
			case 5:
				levelArray[xPosition, yPosition, zPosition] = Instantiate(elevatorPrefab, new Vector3(startPosition.x + zPosition, startPosition.y - yPosition, startPosition.z + xPosition), Quaternion.identity);
				levelArray[xPosition, yPosition, zPosition].GetComponent<elevatorCube>().Setup(this, startPosition.x + zPosition, startPosition.y - yPosition, startPosition.z + xPosition,targetHeight);
				elevatorcubes.Add(levelArray[xPosition, yPosition, zPosition]);
				break;
			default:
				levelArray[xPosition, yPosition, zPosition] = null;
				break;
		}
	}
    /// <summary>
    /// Mirror of PlaceCubeX with layers along world -x and columns along -z: world = (start.x -
    /// layer, start.y - row, start.z - x). Its digit 8 cells must be revealed with
    /// makeVisibleInteractMinX, which uses this mapping.
    /// </summary>
    public void PlaceCubeMinX(char symbol, int xPosition, int yPosition, int zPosition) {
        switch(int.Parse(symbol.ToString())) {
            case 1:
                levelArray[xPosition, yPosition, zPosition] = Instantiate(interactingPrefab, new Vector3(startPosition.x - zPosition, startPosition.y - yPosition, startPosition.z - xPosition), Quaternion.identity);
                levelArray[xPosition, yPosition, zPosition].GetComponent<Cube>().Setup(this, xPosition, yPosition, zPosition);
                break;
            case 2:
                levelArray[xPosition, yPosition, zPosition] = Instantiate(movingPrefab, new Vector3(startPosition.x - zPosition, startPosition.y - yPosition, startPosition.z - xPosition), Quaternion.identity);
                levelArray[xPosition, yPosition, zPosition].GetComponent<MovingCube>().Setup(this, startPosition.x - zPosition, startPosition.y - yPosition, startPosition.z - xPosition,xPosition, yPosition, zPosition,false);
                movingcubes.Add(levelArray[xPosition, yPosition, zPosition]);
                break;
			case 5:
				levelArray[xPosition, yPosition, zPosition] = Instantiate(elevatorPrefab, new Vector3(startPosition.x - zPosition, startPosition.y - yPosition, startPosition.z - xPosition), Quaternion.identity);
				levelArray[xPosition, yPosition, zPosition].GetComponent<elevatorCube>().Setup(this, startPosition.x - zPosition, startPosition.y - yPosition, startPosition.z - xPosition,targetHeight);
				elevatorcubes.Add(levelArray[xPosition, yPosition, zPosition]);
				break;
            case 8:
                invisibleinteract.Add(new Vector3(xPosition, yPosition, zPosition));
                levelArray[xPosition, yPosition, zPosition] = null;
                break;
            default:
                levelArray[xPosition, yPosition, zPosition] = null;
                break;
        }
    }
	/// <summary>
	/// Layers advance along world +z and rows run downward: world = (start.x - x, start.y - row,
	/// start.z + layer). Only digits 1 and 2 create objects.
	/// </summary>
	public void PlaceCubeT(char symbol, int xPosition, int yPosition, int zPosition) {
		switch(int.Parse(symbol.ToString())) {
			case 1:
				levelArray[xPosition, yPosition, zPosition] = Instantiate(interactingPrefab, new Vector3(startPosition.x - xPosition, startPosition.y - yPosition, startPosition.z + zPosition), Quaternion.identity);
				levelArray[xPosition, yPosition, zPosition].GetComponent<Cube>().Setup(this, xPosition, yPosition, zPosition);
				break;
			case 2:
				levelArray[xPosition, yPosition, zPosition] = Instantiate(movingPrefab, new Vector3(startPosition.x - xPosition, startPosition.y - yPosition, startPosition.z + zPosition), Quaternion.identity);
				levelArray[xPosition, yPosition, zPosition].GetComponent<MovingCube>().Setup(this, startPosition.x - xPosition, startPosition.y - yPosition, startPosition.z + zPosition, xPosition,yPosition,zPosition,false);
				movingcubes.Add(levelArray[xPosition, yPosition, zPosition]);
				break;
			default:
				levelArray[xPosition, yPosition, zPosition] = null;
				break;
		}
	}
	/// <summary>
	/// Default mapping with layers stacked upward: world = (start.x - x, start.y + layer, start.z +
	/// row). For example, start (0,0,0), x 2, row 1, layer 3 gives (-2, 3, 1). Only this method
	/// handles digits 3, 4, 6 and 7.
	/// </summary>
	public void PlaceCube(char symbol, int xPosition, int yPosition, int zPosition) {
		switch(int.Parse(symbol.ToString())) {
			case 1:
				levelArray[xPosition, yPosition, zPosition] = Instantiate(interactingPrefab, new Vector3(startPosition.x - xPosition, startPosition.y + zPosition, startPosition.z + yPosition), Quaternion.identity);
				levelArray[xPosition, yPosition, zPosition].GetComponent<Cube>().Setup(this, xPosition, yPosition, zPosition);
				break;
			case 2:
				levelArray[xPosition, yPosition, zPosition] = Instantiate(movingPrefab, new Vector3(startPosition.x - xPosition, startPosition.y + zPosition, startPosition.z + yPosition), Quaternion.identity);
				levelArray[xPosition, yPosition, zPosition].GetComponent<MovingCube>().Setup(this, startPosition.x - xPosition, startPosition.y + zPosition, startPosition.z + yPosition, xPosition, yPosition, zPosition,false);
				movingcubes.Add(levelArray[xPosition, yPosition, zPosition]);
				break;
			case 3:
				invisiblemoving.Add(new Vector3(xPosition, yPosition, zPosition));
				levelArray[xPosition, yPosition, zPosition] = null;
				break;
			case 4:
				levelArray[xPosition, yPosition, zPosition] = Instantiate(unstablePrefab, new Vector3(startPosition.x - xPosition, startPosition.y + zPosition, startPosition.z + yPosition), Quaternion.identity);
				// Unstable cubes use the MovingCube component with true as the last argument and
				// are tracked together with the moving cubes.
				levelArray[xPosition, yPosition, zPosition].GetComponent<MovingCube>().Setup(this, startPosition.x - xPosition, startPosition.y + zPosition, startPosition.z + yPosition, xPosition, yPosition, zPosition,true);
				movingcubes.Add(levelArray[xPosition, yPosition, zPosition]);
				break;
			case 5:
				levelArray[xPosition, yPosition, zPosition] = Instantiate(elevatorPrefab, new Vector3(startPosition.x - xPosition, startPosition.y + zPosition, startPosition.z + yPosition), Quaternion.identity);
				levelArray[xPosition, yPosition, zPosition].GetComponent<elevatorCube>().Setup(this, startPosition.x - xPosition, startPosition.y + zPosition, startPosition.z + yPosition, targetHeight);
				elevatorcubes.Add(levelArray[xPosition, yPosition, zPosition]);
				break;
            case 6:
                invisibleunstable.Add(new Vector3(xPosition, yPosition, zPosition));
                levelArray[xPosition, yPosition, zPosition] = null;
                break;
			case 7:
				invisibleelevator.Add(new Vector3(xPosition, yPosition, zPosition));
				levelArray[xPosition, yPosition, zPosition] = null;
				break;
			default:
				levelArray[xPosition, yPosition, zPosition] = null;
				break;
		}
	}
    /// <summary>
    /// Creates the digit 8 cells with PlaceCubeX's mapping, turning the stored layer into world x
    /// and the stored x into world z.
    /// </summary>
    public void makeVisibleInteract() {
        foreach(Vector3 pos in invisibleinteract) {
            levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)] = Instantiate(interactingPrefab, new Vector3(startPosition.x + pos.z,startPosition.y - pos.y,startPosition.z + pos.x), Quaternion.identity);
            levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)].GetComponent<Cube>().Setup(this, ((int)pos.x), ((int)pos.y), ((int)pos.z));
        }
    }
    public void makeVisibleInteractMinX() {
        foreach (Vector3 pos in invisibleinteract) {
            levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)] = Instantiate(interactingPrefab, new Vector3(startPosition.x - pos.z, startPosition.y - pos.y, startPosition.z - pos.x), Quaternion.identity);
            levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)].GetComponent<Cube>().Setup(this, ((int)pos.x), ((int)pos.y), ((int)pos.z));
        }
    }


    /// <summary>
    /// Reveals digits 3, 6 and 7 with PlaceCube's mapping, the only method that records them.
    /// Revealed moving, unstable and elevator cubes join the tracking lists, so moveInCutscene
    /// drives them too.
    /// </summary>
    public void makeVisibleMoving() {
        foreach (Vector3 pos in invisiblemoving) {
            levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)] = Instantiate(movingPrefab, new Vector3(startPosition.x - pos.x, startPosition.y + pos.z, startPosition.z + pos.y), Quaternion.identity);
            levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)].GetComponent<MovingCube>().Setup(this, startPosition.x - pos.x, startPosition.y + pos.z, startPosition.z + pos.y, ((int)pos.x), ((int)pos.y), ((int)pos.z),false);
			movingcubes.Add(levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)]);
		}
		foreach (Vector3 pos in invisibleunstable) {
			levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)] = Instantiate(unstablePrefab, new Vector3(startPosition.x - pos.x, startPosition.y + pos.z, startPosition.z + pos.y), Quaternion.identity);
			levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)].GetComponent<MovingCube>().Setup(this, startPosition.x - pos.x, startPosition.y + pos.z, startPosition.z + pos.y, (int)pos.x, (int)pos.y, (int)pos.z, true);
			movingcubes.Add(levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)]);
		}
        foreach (Vector3 pos in invisibleelevator) {
            levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)] = Instantiate(elevatorPrefab, new Vector3(startPosition.x - pos.x, startPosition.y + pos.z, startPosition.z + pos.y), Quaternion.identity);
            levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)].GetComponent<elevatorCube>().Setup(this, startPosition.x - pos.x, startPosition.y + pos.z, startPosition.z + pos.y, targetHeight);
            elevatorcubes.Add(levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)]);
        }
    }
	/// <summary>
	/// Moving cubes receive zt minus their own arrayPos layer, so with zt 5 a cube at layer 2 gets
	/// 3; elevators receive zt unchanged.
	/// </summary>
	public void moveInCutscene(float zt,float time) {
		foreach(GameObject movingcube in movingcubes) {
			movingcube.GetComponent<MovingCube>().Cutscene(zt-movingcube.GetComponent<MovingCube>().arrayPos.z, time);
		}
		foreach(GameObject elevatorcube in elevatorcubes) {
			elevatorcube.GetComponent<elevatorCube>().Cutscene(zt,time);
		}
	}
	/// <summary>
	/// Only scene objects are destroyed; levelArray and the tracking lists still hold their
	/// references afterwards.
	/// </summary>
	public void deleteLevel() {
		for(int k = 0; k < rows; k++) { 
			for(int y = 0; y < height; y++) {
				for(int x = 0; x < width; x++) {
					Destroy(levelArray[x,y,k]);
				}
			}
		}
	}


    /// <summary>
    /// A click counts only if the player is grounded and strictly closer than 2 units to pos; both
    /// values come from FirstPersonController on the player object.
    /// </summary>
    public bool canClick(Vector3 pos) {
        bool ground = player.GetComponent<FirstPersonController>().grounded();
        float distance = Vector3.Distance(pos, player.GetComponent<FirstPersonController>().position());
        if (distance < 2.0f && ground) {
            print("click is done with distance " + distance);
            return true;
        }
        print("click is not done with distance " + distance);
        return false;
    }


    /// <summary>
    /// Parameters arrive in x, layer, row order but are stored as (x, row, layer), so callers must
    /// pass the layer second. If the previous pair neither lifted a cube nor was blocked, found is
    /// false and those marks get their default color back. Duplicate marks are ignored, and the
    /// second distinct mark triggers ControlMove.
    /// </summary>
    public void Marked(int x, int z, int y) {
        
		if (!found) {
			foreach (Vector3 pos in markedCubes) {
				levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)].GetComponent<Cube>().DefaultColor();
			}
			found = true;
			print("not found any - change to default color");
		}
		// ControlMove resets marked to 0, so the first mark after an attempt starts a fresh list.
		if (marked == 0) {
            markedCubes.Clear();
		}
		if (!markedCubes.Contains(new Vector3(x, y, z))) {
			marked++;
            markedCubes.Add(new Vector3(x, y, z));
            print("add");
        }
		print(marked + "interakce: " + x + y + z);
		if(marked == 2) {
            ControlMove();
        }
    }
    /// <summary>
    /// Same x, layer, row parameter order as Marked. A mark leaves the pending pair only while
    /// found is true, which also sets found back to false. Then every lifted cube held by this cube
    /// is released: its marks are recolored and dropped, it moves down, and the cube's holds are
    /// cleared.
    /// </summary>
    public void Unmarked(int x, int z, int y) {
		if (markedCubes.Contains(new Vector3(x, y, z)) && found) {
			markedCubes.Remove(new Vector3(x, y, z));
			print("remove");
			if (marked != 0) {
				marked = marked - 1;
			}
			found = false;
		}
		List<Vector3> held = levelArray[x, y, z].GetComponent<Cube>().getHolded();
		if (held != null) {
			foreach(Vector3 pos in held) {
				// Scanning upward from the held layer finds the first occupied cell, which is
				// treated as the lifted MovingCube; only that one cell per held position is
				// processed.
				for(int k = (int)pos.z; k < rows; k++) {
					if(levelArray[((int)pos.x),((int)pos.y), k]!=null) {
						foreach(Vector3 vec in levelArray[((int)pos.x), ((int)pos.y), k].GetComponent<MovingCube>().getMarked()) {
							levelArray[((int)vec.x), ((int)vec.y), ((int)vec.z)].GetComponent<Cube>().DefaultColor();
						}
						levelArray[((int)pos.x), ((int)pos.y), k].GetComponent<MovingCube>().deleteAllMarked();
						levelArray[((int)pos.x), ((int)pos.y), k].GetComponent<MovingCube>().MoveDown();
						Vector3 arrayPos = levelArray[((int)pos.x), ((int)pos.y), k].GetComponent<MovingCube>().arrayPos;
						// The reference moves to the cell MovingCube reports after MoveDown and
						// the old slot is cleared, so later grid lookups find the cube at its
						// reported cell.
						levelArray[((int)arrayPos.x), ((int)arrayPos.y), ((int)arrayPos.z)] = levelArray[((int)pos.x), ((int)pos.y), k];
						levelArray[((int)pos.x), ((int)pos.y), k] = null;
						break;
					}
				}
			}
			levelArray[x, y, z].GetComponent<Cube>().deleteHolded();
		}
	}
	/// <summary>
	/// Same release loop as Unmarked, but the lifted cube stays where it is and markedCubes and
	/// marked are untouched: it only recolors and forgets that cube's marks and clears the holds on
	/// the cube at (x, row, layer). ControlMove calls it before a raised cube is claimed by a new
	/// pair.
	/// </summary>
	public void justUnmark(int x, int z, int y) {
		List<Vector3> held = levelArray[x, y, z].GetComponent<Cube>().getHolded();
		if (held != null) {
			foreach (Vector3 pos in held) {
				for (int k = (int)pos.z; k < rows; k++) {
					if (levelArray[((int)pos.x), ((int)pos.y), k] != null) {
						foreach (Vector3 vec in levelArray[((int)pos.x), ((int)pos.y), k].GetComponent<MovingCube>().getMarked()) {
							levelArray[((int)vec.x), ((int)vec.y), ((int)vec.z)].GetComponent<Cube>().DefaultColor();
						}
						levelArray[((int)pos.x), ((int)pos.y), k].GetComponent<MovingCube>().deleteAllMarked();
						break;
					}
				}
			}
			levelArray[x, y, z].GetComponent<Cube>().deleteHolded();
		}
	}
    /// <summary>
    /// Requires the two marks to lie on one layer with different x and different row, so they are
    /// opposite corners of a rectangle. Both other corners are tried, (one.x, two.y) first and then
    /// (two.x, one.y), and each can lift a cube in the same call.
    /// </summary>
    public void ControlMove() {
        Vector3 one = markedCubes[0];
        Vector3 two = markedCubes[1];
		print("control moving");
		found = false;
		if (one.z == two.z && one.x != two.x && one.y != two.y) {
			int rise = 0;
			bool liftable = false;
			int k = 0;
			// Searches straight down from the layer below the marks, and the first occupied cell
			// decides: a MovingCube is liftable, anything else blocks this corner. If the player
			// stands on that cube, the marks are recolored and found is set without lifting.
			for(int i = (int)one.z - 1; i>=0;i--) {
				// The && relies on Unity's bool conversion of the component, which is false when
				// the object has no MovingCube.
				liftable = levelArray[((int)one.x), ((int)two.y), i] != null && levelArray[((int)one.x), ((int)two.y), i].GetComponent<MovingCube>();
				if (liftable) {
					// rise is the number of layers to lift. For example, marks on layer 4 and a
					// cube found at layer 1 give rise = 3.
					rise = ((int)one.z - i);
					k = i;
					if (levelArray[((int)one.x), ((int)two.y), i].GetComponent<MovingCube>().Playeroncube()) {
                        liftable = false;
						foreach(Vector3 pos in markedCubes) {
							levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)].GetComponent<Cube>().DefaultColor();
						}
						found = true;
						break;
					}
					else break;
				} 
				else if (levelArray[((int)one.x), ((int)two.y), i] != null) break;
			}
			if (liftable) {
				print((int)one.x + (int)two.y + (int)one.z);
				// The edges from this corner to each mark, on the marks' layer, must be empty; the
				// end cells are excluded. For one (1,4,3) and two (3,2,3) the corner is (1,2), and
				// the checks cover (2,2,3) and (1,3,3).
				bool pathClear = true;
				if(one.x > two.x) {
					for(int i = (int)two.x+1; i < (int)one.x; i++) {
						if(levelArray[i,(int)two.y,(int)one.z]!=null) {
							pathClear = false;
							print(new Vector3(i, (int)two.y, (int)one.z));
							break;
						}
					}
				}
				else {
					for (int i = (int)one.x+1; i < (int)two.x; i++) {
						if (levelArray[i, (int)two.y, (int)one.z] != null) {
							pathClear = false;
							print(new Vector3(i, (int)two.y, (int)one.z));
							break;
						}
					}
				}
				if (one.y > two.y) {
					for (int i = (int)two.y + 1; i < (int)one.y; i++) {
						if (levelArray[(int)one.x, i, (int)one.z] != null) {
							pathClear = false;
							print(new Vector3((int)one.x, i, (int)one.z));
							break;
						}
					}
				}
				else {
					for (int i = (int)one.y + 1; i < (int)two.y; i++) {
						if (levelArray[(int)one.x, i, (int)one.z] != null) {
							pathClear = false;
							print(new Vector3((int)one.x, i, (int)one.z));
							break;
						}
					}
				}
				if (pathClear) {
					// When get_up is nonzero, the pair that already claimed this cube is released
					// through its first recorded mark, passed in justUnmark's x, layer, row order,
					// before the new pair claims it.
					if (levelArray[((int)one.x), ((int)two.y), k].GetComponent<MovingCube>().get_up()!=0) {
						List<Vector3> previousMarks = levelArray[((int)one.x), ((int)two.y), k].GetComponent<MovingCube>().getMarked();
                        justUnmark((int)previousMarks[0].x, (int)previousMarks[0].z, (int)previousMarks[0].y);
                    }
					// Both marked cubes record the corner at the marks' layer, which is where the
					// lifted cube ends up and where Unmarked later starts its scan.
					levelArray[((int)one.x), ((int)one.y), ((int)one.z)].GetComponent<Cube>().addHolded(new Vector3(one.x, two.y, one.z));
					levelArray[((int)two.x), ((int)two.y), ((int)two.z)].GetComponent<Cube>().addHolded(new Vector3(one.x, two.y, one.z));
					levelArray[((int)one.x), ((int)two.y), k].GetComponent<MovingCube>().addMarked(one);
                    levelArray[((int)one.x), ((int)two.y), k].GetComponent<MovingCube>().addMarked(two);
					// Walks from the marks' layer down to layer 1 in both marked columns; every
					// occupied cell is held, clicked and recorded on the lifted cube, so the
					// release methods can recolor the whole stack. Layer 0 is not visited.
					for (int i = (int)one.z; i > 0; i--) {
						if(levelArray[((int)one.x), ((int)one.y), i]!=null) {
							levelArray[((int)one.x), ((int)one.y), i].GetComponent<Cube>().addHolded(new Vector3(one.x, two.y, one.z));
							levelArray[((int)one.x), ((int)one.y), i].GetComponent<Cube>().doClick();
							levelArray[((int)one.x), ((int)two.y), k].GetComponent<MovingCube>().addMarked(new Vector3(one.x, one.y, i));
						}
						if (levelArray[((int)two.x), ((int)two.y), i] != null) {
							levelArray[((int)two.x), ((int)two.y), i].GetComponent<Cube>().addHolded(new Vector3(one.x, two.y, one.z));
							levelArray[((int)two.x), ((int)two.y), i].GetComponent<Cube>().doClick();
							levelArray[((int)one.x), ((int)two.y), k].GetComponent<MovingCube>().addMarked(new Vector3(two.x, two.y, i));
						}
					}
					// After MoveUp the grid reference moves from layer k to the marks' layer, so
					// with a rise of 3 it goes from layer 1 to layer 4.
					levelArray[((int)one.x), ((int)two.y), k].GetComponent<MovingCube>().MoveUp(rise);
					levelArray[((int)one.x), ((int)two.y), ((int)one.z)] = levelArray[((int)one.x), ((int)two.y), k];
					levelArray[((int)one.x), ((int)two.y), k] = null;
					found = true;
				}
			}
			// Second corner (two.x, one.y), checked the same way; the variables are reset so the
			// first corner's result does not carry over.
			rise = 0;
			 liftable = false;
			 k = 0;
			for (int i = (int)one.z - 1; i >= 0; i--) {
				liftable = levelArray[((int)two.x), ((int)one.y), i] != null && levelArray[((int)two.x), ((int)one.y), i].GetComponent<MovingCube>();
				if (liftable) {
					rise = ((int)one.z - i);
					k = i;
					if (levelArray[((int)two.x), ((int)one.y), i].GetComponent<MovingCube>().Playeroncube()) {
                        liftable = false;
						foreach (Vector3 pos in markedCubes) {
							levelArray[((int)pos.x), ((int)pos.y), ((int)pos.z)].GetComponent<Cube>().DefaultColor();
						}
						found = true;
						break;
					}
					else break;
				}
				else if (levelArray[((int)two.x), ((int)one.y), i] != null) break;
			}
			// Here the edges checked are the row through one and the column through two.
			if (liftable) {
				bool pathClear = true;
				if (one.x > two.x) {
					for (int i = (int)two.x + 1; i < (int)one.x; i++) {
						if (levelArray[i, (int)one.y, (int)one.z] != null) {
							pathClear = false;
							break;
						}
					}
				}
				else {
					for (int i = (int)one.x + 1; i < (int)two.x; i++) {
						if (levelArray[i, (int)one.y, (int)one.z] != null) {
							pathClear = false;
							break;
						}
					}
				}
				if (one.y > two.y) {
					for (int i = (int)two.y + 1; i < (int)one.y; i++) {
						if (levelArray[(int)two.x, i, (int)one.z] != null) {
							pathClear = false;
							break;
						}
					}
				}
				else {
					for (int i = (int)one.y + 1; i < (int)two.y; i++) {
						if (levelArray[(int)two.x, i, (int)one.z] != null) {
							pathClear = false;
							break;
						}
					}
				}
				if (pathClear) {
					if (levelArray[((int)two.x), ((int)one.y), k].GetComponent<MovingCube>().get_up() != 0) {
						List<Vector3> previousMarks = levelArray[((int)two.x), ((int)one.y), k].GetComponent<MovingCube>().getMarked();
                        justUnmark((int)previousMarks[0].x, (int)previousMarks[0].z, (int)previousMarks[0].y);
                    }
                    levelArray[((int)two.x), ((int)one.y), k].GetComponent<MovingCube>().addMarked(one);
					levelArray[((int)one.x), ((int)one.y), ((int)one.z)].GetComponent<Cube>().addHolded(new Vector3(two.x, one.y, one.z));
					levelArray[((int)two.x), ((int)two.y), ((int)two.z)].GetComponent<Cube>().addHolded(new Vector3(two.x, one.y, one.z));
					levelArray[((int)two.x), ((int)one.y), k].GetComponent<MovingCube>().addMarked(two);
					for (int i = (int)one.z; i > 0; i--) {
						if (levelArray[((int)one.x), ((int)one.y), i] != null) {
							levelArray[((int)one.x), ((int)one.y), i].GetComponent<Cube>().addHolded(new Vector3(two.x, one.y, one.z));
							levelArray[((int)one.x), ((int)one.y), i].GetComponent<Cube>().doClick();
							levelArray[((int)two.x), ((int)one.y), k].GetComponent<MovingCube>().addMarked(new Vector3(one.x, one.y, i));
						}
						if (levelArray[((int)two.x), ((int)two.y), i] != null) {
							levelArray[((int)two.x), ((int)two.y), i].GetComponent<Cube>().addHolded(new Vector3(two.x, one.y, one.z));
							levelArray[((int)two.x), ((int)two.y), i].GetComponent<Cube>().doClick();
							levelArray[((int)two.x), ((int)one.y), k].GetComponent<MovingCube>().addMarked(new Vector3(two.x, two.y, i));
						}
					}
					levelArray[((int)two.x), ((int)one.y), k].GetComponent<MovingCube>().MoveUp(rise);
					levelArray[((int)two.x), ((int)one.y), ((int)one.z)] = levelArray[((int)two.x), ((int)one.y), k];
					levelArray[((int)two.x), ((int)one.y), k] = null;
					found = true;
				}
			}
			
		}
		// Resetting marked makes the next Marked call start a new pair; found keeps the value set
		// above and decides whether that call recolors these marks.
		marked = 0;
		print(found);
	}
}
