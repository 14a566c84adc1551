/*
 * Builds a grid of numbered cubes, each with a matching grid spot at the same place, then shuffles
 * the cube positions and runs a sliding puzzle: the player clicks tile 9 and then a tile next to
 * it, and the two trade places. Cubes keep a fixed order in the pieces list, and only their
 * positions change. Each frame UpdateGrid works out which spot each cube sits on, and the win
 * check compares that spot number with the cube's own number. When all match, the win object is
 * shown and a score on an object tagged SCORING goes up. Start must run before Update, because it
 * builds the pieces and sets nineObject.
 */
using UnityEngine;
using System.Collections;

public class board : MonoBehaviour {
public int cubeSize;
public int numRows;
public int numCollumns;

public GameObject prototypeCube;
public GameObject gridSpot;
public GameObject youWin;

/// <summary>
/// Index x always holds cube x + 1; Swap and moves change positions, never this order.
/// </summary>
private ArrayList pieces = new ArrayList();
/// <summary>
/// Never moved after Start, so index y is always grid spot y + 1 at its starting position.
/// </summary>
private ArrayList gridspots = new ArrayList();

/// <summary>
/// List n holds the spots next to spot n, up, down, left or right, in the 3x3 layout Start builds;
/// spot 5 (i = 1, j = 1) touches 2, 4, 6 and 8.
/// </summary>
private ArrayList NeighborList1 = new ArrayList();
private ArrayList NeighborList2 = new ArrayList();
private ArrayList NeighborList3 = new ArrayList();
private ArrayList NeighborList4 = new ArrayList();
private ArrayList NeighborList5 = new ArrayList();
private ArrayList NeighborList6 = new ArrayList();
private ArrayList NeighborList7 = new ArrayList();
private ArrayList NeighborList8 = new ArrayList();
private ArrayList NeighborList9 = new ArrayList();

/// <summary>
/// Holds eight materials; cube n takes entry n - 1 and cube 9 takes none.
/// </summary>
private ArrayList materials = new ArrayList();

public int numCubes;

public Camera cam;
public Material mat1;
public Material mat2;
public Material mat3;
public Material mat4; 
public Material mat5;
public Material mat6;
public Material mat7;
public Material mat8;
public Material mat9;
private GameObject lastClicked;
/// <summary>
/// Set in Start to cube 9, the one tile every move swaps with.
/// </summary>
private GameObject nineObject;
private Vector3 lastPosition;
private int underNine;
/// <summary>
/// Set on the first click on tile 9 and never cleared, so every later click on another tile tries a
/// move.
/// </summary>
private bool nineClicked;


/// <summary>
/// Exchanges the world positions of two pieces by list index, leaving the list order untouched.
/// </summary>
void Swap( int subjectA , int subjectB )
{
    GameObject A = (GameObject) pieces[ subjectA ];
    GameObject B = (GameObject) pieces[ subjectB ];

    Vector3 tmp = A.transform.position;
    A.transform.position = B.transform.position;
    B.transform.position = tmp;
}

/// <summary>
/// Needs nine pieces and nineObject already set, so Start calls it only after building the grid.
/// </summary>
void Randomize()
{
    int swaps = 0;
    for( int x = 0 ; x < 9 ; x++ )
    {
        // Random.value can return 1.0, which would give index 9; it wraps to 0.
        int target = (int)(Random.value * 9 ) % 9;         
        
        // A swap with itself changes nothing, so it is not counted.
        if( target != x ) swaps++;
        Swap( x , target );
    }
    // Each legal move is one swap that moves tile 9 by one spot, so a board can be solved only when
    // the swap count is as even or odd as tile 9's distance from (2, 2), and so as its x + y; else
    // tiles 1 and 2 trade places.
    if( ( swaps + (int)( ( nineObject.transform.position.x + nineObject.transform.position.y ) / cubeSize ) ) % 2 != 0 )
    {
        // Example with cubeSize 1: 5 swaps with tile 9 at (1, 2) give 5 + 3 = 8, which is even, so
        // this is skipped; with tile 9 at (1, 1) the sum is 7 and this swap runs.
        Swap( 0 , 1 );
    }
}

// Use this for initialization
void Start () 
{
	// Matches tile 9's spot before shuffling.
	underNine = 9;
	nineClicked = false;
	// Added three at a time in reverse, so cube 1 gets mat3, cube 2 mat2, cube 3 mat1, cube 4
	// mat6, and so on.
	materials.Add (mat3);
	materials.Add (mat2);
	materials.Add (mat1);
	materials.Add(mat6);
	materials.Add (mat5);
	materials.Add (mat4);
	materials.Add (mat8);
	materials.Add (mat7);

	NeighborList1.Add (2);
	NeighborList1.Add (4);
	NeighborList2.Add (3);
	NeighborList2.Add (5);
	NeighborList2.Add (1);
	NeighborList3.Add (6);
	NeighborList3.Add (2);
	NeighborList4.Add (5);
	NeighborList4.Add (1);
	NeighborList4.Add (7);
	NeighborList5.Add (6);
	NeighborList5.Add (2);
	NeighborList5.Add (4);
	NeighborList5.Add (8);
	NeighborList6.Add (3);
	NeighborList6.Add (5);
	NeighborList6.Add (9);
	NeighborList7.Add (8);
	NeighborList7.Add (4);
	NeighborList8.Add (9);
	NeighborList8.Add (5);
	NeighborList8.Add (7);
	NeighborList9.Add (6);
	NeighborList9.Add (8);

    // Numbers run with j fastest: cube = i * numCollumns + j + 1, where i sets x and j sets y; in
    // a 3x3 grid cube 4 sits at (cubeSize, 0).
    int CUBE_NUM = 1;
	for (int i = 0; i < numRows; i++) {
		for(int j = 0; j < numCollumns; j++) {
            GameObject tmpCube = Instantiate(prototypeCube, new Vector3(i * cubeSize, j * cubeSize, 0), new Quaternion()) as GameObject;
            // Each spot takes the number and position of the cube made with it, so the layout is a
            // solved board until Randomize runs.
            GameObject tmpGrid = Instantiate(gridSpot, new Vector3(tmpCube.transform.position.x, tmpCube.transform.position.y,tmpCube.transform.position.z), new Quaternion()) as GameObject;
            tmpCube.GetComponent<PrototypeCube>().cubeNumber = CUBE_NUM;
            tmpGrid.GetComponent<GridSpot>().cubeNumber = CUBE_NUM;

                // Skips i = 2, j = 2, which is cube 9 in a 3x3 grid, so that cube keeps the
                // prototype's material.
                if(j != 2 || i != 2)
                {
					tmpCube.renderer.material = (Material)materials[CUBE_NUM-1];
                }
                if(CUBE_NUM == 9)
                {
                    nineObject = tmpCube;
                }
            CUBE_NUM++;
            pieces.Add(tmpCube);
            gridspots.Add(tmpGrid);
		}
	}
    Randomize();
}

bool CheckWin()
{
    // Scans every piece with no early exit; the result is true only when each gridNumber equals
    // its cubeNumber, and it is also true for an empty list.
    bool Won = true;

    for( int x = 0 ; x < pieces.Count ; x++ )
    {
        GameObject p = (GameObject)pieces[x];
        PrototypeCube cube = p.GetComponent<PrototypeCube>();

        if (cube.gridNumber != cube.cubeNumber)
        {
            Won = false;
        }
    }
       return Won;
}

void UpdateGrid()
{
    // Checks every piece against every spot, 81 distance checks on a 3x3 board. A spot closer than
    // 1 unit gives the piece that spot's number, y + 1, and a piece with no spot that close is
    // left alone here.
    for( int x = 0 ; x < pieces.Count ; x++)
    {
        GameObject A = (GameObject)pieces[x];
        for( int y = 0; y < gridspots.Count ; y++ )
        {
            GameObject B = (GameObject)gridspots[y];
            float n = Vector3.Distance(A.transform.position, B.transform.position);
            if (n < 1f)
            {
                PrototypeCube tmp = A.GetComponent<PrototypeCube>();
                tmp.SetGridNumber(y + 1);
            }
        }
    }
}

// Update is called once per frame
void Update () 
{
    // Runs before click handling, so the win check at the end of this frame sees grid numbers from
    // before any swap made below, and a winning move is caught on the next frame.
    UpdateGrid();

	if (Input.GetButtonDown("Fire1"))
    {
		float nearest = 0f;
		// -1 means no candidate yet, so the first piece is taken whatever the value of nearest.
		int subjectIndex = -1;
		Vector3 worldPos = cam.ScreenToWorldPoint(Input.mousePosition);
		for( int x = 0; x < pieces.Count ; x++ )
		{
			GameObject p = (GameObject)pieces[x];
			// All pieces share z = 0, so any depth offset in worldPos adds the same amount to each
			// squared distance and keeps the 2D ranking.
			float distance = Vector3.Distance(p.transform.position, worldPos);
			if(distance < nearest || subjectIndex == -1)
			{
				subjectIndex = x;
				nearest = distance;
			}
		}
		
		GameObject subject = (GameObject)pieces[subjectIndex];
		int underNumber = subject.GetComponent<PrototypeCube>().Under();
		// Clicking tile 9 only records its spot and arms moves; it never swaps anything.
		if(subject.GetComponent<PrototypeCube>().IsNine()){
			underNine = subject.GetComponent<PrototypeCube>().Under();
			nineClicked = true;
		}
		else if(nineClicked){
			// A swap happens only when the clicked tile's Under() value appears in the neighbour
			// list for tile 9's spot, read again as tile 9 may have moved since it was clicked.
			underNine = nineObject.GetComponent<PrototypeCube>().Under();
			// Spot numbers outside 1 to 9 fall to default and nothing moves. No list holds a value
			// twice, so one click makes at most one swap.
			switch (underNine) {
			case 1:
				for(int i = 0; i < NeighborList1.Count;i++){
					if((int) NeighborList1[i] == underNumber){
						// Trades the positions of tile 9 and the clicked tile; the next UpdateGrid
						// moves their grid numbers to match.
						Vector3 nine = nineObject.transform.position;
						nineObject.transform.position = subject.transform.position;
						subject.transform.position = nine;
						Debug.Log ("allow swap");
					}
				}
				break;
			case 2:
				for(int i = 0; i < NeighborList2.Count;i++){
					if((int) NeighborList2[i] == underNumber){
						Vector3 nine = nineObject.transform.position;
						nineObject.transform.position = subject.transform.position;
						subject.transform.position = nine;
						Debug.Log ("allow swap");
					}
				}
				break;
			case 3:
				for(int i = 0; i < NeighborList3.Count;i++){
					if((int) NeighborList3[i] == underNumber){
						Vector3 nine = nineObject.transform.position;
						nineObject.transform.position = subject.transform.position;
						subject.transform.position = nine;
						Debug.Log ("allow swap");
					}
				}
				break;
			case 4:
				for(int i = 0; i < NeighborList4.Count;i++){
					if((int) NeighborList4[i] == underNumber){
						Vector3 nine = nineObject.transform.position;
						nineObject.transform.position = subject.transform.position;
						subject.transform.position = nine;
						Debug.Log ("allow swap");
					}
				}
				break;
			case 5:
				for(int i = 0; i < NeighborList5.Count;i++){
					if((int) NeighborList5[i] == underNumber){
						Vector3 nine = nineObject.transform.position;
						nineObject.transform.position = subject.transform.position;
						subject.transform.position = nine;
						Debug.Log ("allow swap");
					}
				}
				break;
			case 6:
				for(int i = 0; i < NeighborList6.Count;i++){
					if((int) NeighborList6[i] == underNumber){
						Vector3 nine = nineObject.transform.position;
						nineObject.transform.position = subject.transform.position;
						subject.transform.position = nine;
						Debug.Log ("allow swap");
					}
				}
				break;
			case 7:
				for(int i = 0; i < NeighborList7.Count;i++){
					if((int) NeighborList7[i] == underNumber){
						Vector3 nine = nineObject.transform.position;
						nineObject.transform.position = subject.transform.position;
						subject.transform.position = nine;
						Debug.Log ("allow swap");
					}
				}
				break;
			case 8:
				for(int i = 0; i < NeighborList8.Count;i++){
					if((int) NeighborList8[i] == underNumber){
						Vector3 nine = nineObject.transform.position;
						nineObject.transform.position = subject.transform.position;
						subject.transform.position = nine;
						Debug.Log ("allow swap");
					}
				}
				break;
			case 9:
				for(int i = 0; i < NeighborList9.Count;i++){
					if((int) NeighborList9[i] == underNumber){
						Vector3 nine = nineObject.transform.position;
						nineObject.transform.position = subject.transform.position;
						subject.transform.position = nine;
						Debug.Log ("allow swap");
					}
				}
				break;
			default:
				break;
			}

		}
		}
	// The score gains 53 once, on the frame the board is first seen solved.
	if (CheckWin () && !youWin.activeSelf) 
	{
		// Looks up the first object tagged SCORING each time a win is first seen.
		GameObject tmp = GameObject.FindGameObjectWithTag ("SCORING");
		tmp.GetComponent<ScoringBehavior>()._futility += 53;
		// While youWin stays active, this branch cannot run again.
		youWin.SetActive(true);
        }
}
    
}
