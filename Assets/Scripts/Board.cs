/*
 * Builds each puzzle level on a square grid and runs the mouse controls for laying arrows on it.
 * ResetPuzzle destroys the tagged objects from the last attempt, then switches on the controller's
 * current level number to spawn launchers, goals, keys, checkers and pieces from editor-assigned
 * prefabs. On a first load it also sets up three arrow pools. The Create helpers and the public
 * score calls share counters, and IncrementSafePawn declares the level won once the saved count
 * reaches the launched count. LateUpdate turns each frame's Select button state into a press, a
 * drag or a release, laying new arrows from the selected pool or moving placed ones, which are
 * tracked by square in aarrowPlaced. CreateBoard must run first, since it allocates that grid and
 * performs the first reset that creates the pools.
 */
using UnityEngine;

/// <summary>
/// Other scripts reach this component through Globals.board, and PlaceArrow itself uses that
/// reference to turn squares into world positions.
/// </summary>
public sealed class Board : MonoBehaviour
                      {
    // CONSTANTS
    public int sizeBoard = 8;	    // can vary between (0-n)x(0-n)	(0,0) is bottom left corner
    /// <summary>
    /// PosFromXY multiplies by this and XYFromPosition divides by it, so the two stay inverse to
    /// each other for any value; changing it moves every piece that is placed by square.
    /// </summary>
    public float UNITS_PER_SQUARE = 6.0f;

    // PREFABS to be assigned in editor
    public GameObject prefabGreenSquare;
    public GameObject prefabWhiteSquare;
    public GameObject prefabPawnLauncher;
    public GameObject prefabKey;
    public GameObject prefabGoal;
    /// <summary>
    /// CreateGoal chooses among the three goal prefabs by colour: None uses prefabGoal, White uses
    /// prefabGoalWhite, and Black or any other colour uses prefabGoalBlack.
    /// </summary>
    public GameObject prefabGoalWhite;
    public GameObject prefabGoalBlack;
    public GameObject prefabChecker;
    public GameObject prefabParticleBurstNPP;
    /// <summary>
    /// CreateNPP reads only these eight prefabs, four per colour, for King, Rook, Queen and Bishop.
    /// </summary>
    public GameObject prefabKingWhite;
    public GameObject prefabRookWhite;
    public GameObject prefabQueenWhite;
    public GameObject prefabBishopWhite;
    public GameObject prefabKingBlack;
    public GameObject prefabRookBlack;
    public GameObject prefabQueenBlack;
    public GameObject prefabBishopBlack;


    // Score
    int cKey;			    // incremented by CreateKey, decremented by DecrementKey, reset in ResetPuzzle
    /// <summary>
    /// cPawn sums the pawn counts passed to every launcher in the level, so it is the total that
    /// IncrementSafePawn compares against. For example, level 5 has two launchers of 4 each, giving
    /// 8.
    /// </summary>
    int cPawn;			    // incremented by CreatePawnLauncher and reset in ResetPuzzle
    int cPawnSaved;		    // incremented by IncrementSafePawn and reset in ResetPuzzle
    int cPawnLost;		    // incremented by DecrementPawn() and reset in ResetPuzzle
    /// <summary>
    /// Both strings are rebuilt only in UpdatePawnCounts and stay null until the first reset runs;
    /// GetLostCount and GetSafeCount return them as they stand.
    /// </summary>
    string szPawnsLost;		// text of cPawnLost
    string szPawnsSafe;		// text of cPawnSaved

    // Arrow controls
    const int cArrowPool = 3;	// size of aArrowPool  -  3 Types currently Black, White, Green
    /// <summary>
    /// Indexed by pool index, which is (int)Arrow.ArrowType through ArrowTypeToIndex, so the order
    /// of this array must follow the enum order.
    /// </summary>
    public GameObject[] prefabArrow;
    /// <summary>
    /// CreateArrowPool fills the slots lazily. Because every call to it in ResetPuzzle sits inside
    /// an fFirstTime check, later resets keep the same ArrowPool objects and their counts.
    /// </summary>
    ArrowPool[] aArrowPool = new ArrowPool[cArrowPool];
    /// <summary>
    /// The arrow currently highlighted. SelectArrow and both PlaceArrow overloads set it, and
    /// UnselectArrow clears it; only one arrow is tracked at a time.
    /// </summary>
    Arrow arrowSelected = null;
    /// <summary>
    /// HandlePress lays a new arrow only when this is 0 or more, so the value -1 blocks laying
    /// until a pool is selected.
    /// </summary>
    int iPoolSelected = -1;				// the index (Arrow.ArrowType as int) of the arrow pool to draw from
    /// <summary>
    /// A null entry means the square is free. The grid is indexed [x, y] with no bounds check, so
    /// callers must pass coordinates that are already on the board.
    /// </summary>
    GameObject[,] aarrowPlaced;

    // logic flags to handle mouse input correctly
    bool fSelectAlreadyHandled = false;
    const float DIST_BEFORE_DRAG_STARTS = 15.0f;	// in screen coordinates, roughly pixels
    Vector3 dragStartPos = Vector3.zero;			// in screen coordinates; zero when no drag can start
    Vector2 dragFromBoardCoords = Vector2.zero;		// acquired upon mouse down
    /// <summary>
    /// True from a press on the arrow that was already selected until the next release or drag
    /// start. When the release comes without a drag, HandleRelease unselects the arrow, so a second
    /// click toggles the selection off.
    /// </summary>
    bool fClickedOnAlreadySelected = false;
    Arrow arrowDragged = null;						// picked up from the board, following the mouse
    private float shakeSelectedPoolStart;			// time that the selected arrow pool started shaking

    /// <summary>
    /// Played once through this object's AudioSource when a press lands on an empty square and the
    /// selected pool has nothing left to lay.
    /// </summary>
    public AudioClip alertSound;

    // Initial Setup
    public void CreateBoard(int x, int y)
    {
        // The grid is square, with sizeBoard squares on each side, which matches the single bound
        // that IsOffTheBoard checks on both axes.
        sizeBoard = x;
        // A new array replaces the old one, so references to arrows placed on an earlier board are
        // dropped from the lookup.
        aarrowPlaced = new GameObject[sizeBoard,sizeBoard];
        // The first-time reset also destroys level-lifetime objects and creates all three arrow
        // pools, so this call must run before any code that indexes aArrowPool.
        ResetPuzzle(true);
    }


    ////////////////////////////
    // helpful board helpers
    public Vector3 PosFromXY(int x, int y)
    {
        // Each square is UNITS_PER_SQUARE (6) world units wide, so adding half of it lands on its
        // centre. For example x=2 gives 15. Launchers and goals use -1 or sizeBoard, which puts
        // them one square outside the grid; x=-1 gives -3.
        return new Vector3(UNITS_PER_SQUARE / 2 + UNITS_PER_SQUARE * x, 0.0f, UNITS_PER_SQUARE / 2 + UNITS_PER_SQUARE * y);		// move to center of squares
    }


    /// <summary>
    /// A world position counts as on the board only when its height is at least -1 and it falls
    /// inside a grid square. Any lower point counts as off, even when x and z are inside. For
    /// example, (15, 0, 15) maps to square 2,2 and is on, while the same point at y = -2 is off.
    /// </summary>
    public bool IsOffTheBoard(Vector3 posToTest)
    {
        bool fIsOn = false; 
        if (posToTest.y >= -1f/*busting 0 to get desired top corners*/)
        {
            // do the detailed test now
            int x, z; 
            // Only the bounds result is used here; the square coordinates are discarded.
            fIsOn = XYFromPosition(posToTest, out x, out z);

        }
       
        return !fIsOn;
    }
    /// <summary>
    /// Valid squares run from 0 to sizeBoard-1 on both axes. The -1 and sizeBoard coordinates that
    /// ResetPuzzle gives launchers and goals therefore count as off the board.
    /// </summary>
    public bool IsOffTheBoard(int x, int y)
    {
        return (x < 0 || x >= sizeBoard || y < 0 || y >= sizeBoard);
    }

    /// <summary>
    /// World z becomes grid y. Floor keeps negative positions negative: x = -3 gives -0.5, which
    /// floors to -1 and is off the board, while a plain cast would give 0. Both out values are set
    /// even when the result is false, so callers check the return before using them.
    /// </summary>
    public bool XYFromPosition(Vector3 posToTest, out int x, out int y)
    {
        x = (int)Mathf.Floor(posToTest.x / UNITS_PER_SQUARE);
        y = (int)Mathf.Floor(posToTest.z / UNITS_PER_SQUARE);
        
        return (!IsOffTheBoard(x,y));
    }

    /// <summary>
    /// On a miss vecOut is Vector3.zero and the result is false, so callers test the return and not
    /// the vector.
    /// </summary>
    public bool GetPositionOfMouseOver(out Vector3 vecOut)
    {
        return ProjectScreenToBoard(Input.mousePosition, out vecOut);
    }

    /// <summary>
    /// Casts a ray from the main camera through a screen point, out to 1000 units and against layer
    /// 8 only. On a hit it returns the hit point raised 0.05 units.
    /// </summary>
    public bool ProjectScreenToBoard(Vector3 pos, out Vector3 vecOut)
    {
        bool fRetval = false;

        Ray ray = Camera.mainCamera.ScreenPointToRay(pos);
        RaycastHit hit = new RaycastHit();
        int layerMask = 1 << 8;	// only layer 8
        if (Physics.Raycast(ray, out hit,1000, layerMask))
        {
            vecOut = hit.point;
            vecOut.y += .05f;
            fRetval = true;
        }
        else
        {
            vecOut = Vector3.zero;
        }

        return fRetval;
    }

    ////////////////////////////
    // CONTENTS: GETTERS/SETTERS
    static int idNextFree = 1000;
    public int GetNewPieceID() { return idNextFree++; }

	/// <summary>
	/// Spawns a launcher and adds its pawn count to cPawn, the total needed for a win. Both colours
	/// are passed unchanged to PawnLauncher.PlaceOnBoard.
	/// </summary>
	void CreatePawnLauncher(int x, int y, Vector3 direction, int cPawnIn, PieceColor colorIn, PieceColor colorIn2)
	{
	    GameObject goToCreate = (GameObject)Instantiate(prefabPawnLauncher);
	    PawnLauncher pawn = (PawnLauncher) goToCreate.GetComponent(typeof(PawnLauncher));
		pawn.PlaceOnBoard(x,y,direction,cPawnIn,colorIn,colorIn2);

		cPawn += cPawnIn;	
	}
	
	/// <summary>
	/// Each key created adds one to cKey. DecrementKey takes one off, so GetKeyCount reports the
	/// keys created this attempt minus those decrements.
	/// </summary>
	void CreateKey(int x, int y)
	{
	    GameObject gobjCreate = (GameObject)Instantiate(prefabKey);
	    Key thekey = (Key) gobjCreate.GetComponent(typeof(Key));
		thekey.PlaceOnBoard(x,y);
		
		cKey++;
	}

    void CreateChecker(int x, int y)
    {
        GameObject gobjCreate = (GameObject)Instantiate(prefabChecker);
        Checker thechecker = (Checker)gobjCreate.GetComponent(typeof(Checker));
        thechecker.PlaceOnBoard(x, y);
    }

    /// <summary>
    /// Passes a second square to Checker.PlaceOnBoard. ResetPuzzle uses this overload for pairs of
    /// orthogonally adjacent squares, such as (2,7) with (2,6).
    /// </summary>
    void CreateChecker(int x, int y, int x2, int y2)
    {
        GameObject gobjCreate = (GameObject)Instantiate(prefabChecker);
        Checker thechecker = (Checker)gobjCreate.GetComponent(typeof(Checker));
        thechecker.PlaceOnBoard(x, y, x2, y2);
    }

    /// <summary>
    /// Chooses a prefab by colour first and then by kind; any colour other than White uses the
    /// black prefabs. A kind without a prefab logs a message and returns, so NPP.PlaceOnBoard is
    /// reached only with an object that was actually created.
    /// </summary>
    void CreateNPP(PieceType kind, PieceColor color, int x, int y)
    {
        GameObject gobjCreate = null;
        if (color == PieceColor.White)
        {
            switch (kind)
            {
                case PieceType.King: gobjCreate = (GameObject)Instantiate(prefabKingWhite); break;
                case PieceType.Queen: gobjCreate = (GameObject)Instantiate(prefabQueenWhite); break;
                case PieceType.Bishop: gobjCreate = (GameObject)Instantiate(prefabBishopWhite); break;
                case PieceType.Rook: gobjCreate = (GameObject)Instantiate(prefabRookWhite); break;
                default: break;
            }
        }
        else
        {
            switch (kind)
            {
                case PieceType.King: gobjCreate = (GameObject)Instantiate(prefabKingBlack); break;
                case PieceType.Queen: gobjCreate = (GameObject)Instantiate(prefabQueenBlack); break;
                case PieceType.Bishop: gobjCreate = (GameObject)Instantiate(prefabBishopBlack); break;
                case PieceType.Rook: gobjCreate = (GameObject)Instantiate(prefabRookBlack); break;
                default: break;
            }
        }

        if (gobjCreate == null)
        {
            Debug.Log("CreateNPP: Unhandled piece type requested");
            return;
        }

        NPP npp = (NPP)gobjCreate.GetComponent(typeof(NPP));
        npp.PlaceOnBoard(kind, color, x, y);

    }

    /// <summary>
    /// Unlike launchers and keys, goals change no score counter here; fLid and the colour are only
    /// forwarded to Goal.PlaceOnBoard.
    /// </summary>
    void CreateGoal(int x, int y, PieceColor colorIn, bool fLid)
    {
        GameObject goalCreate;

        // change prefab depending on the color needed
        switch (colorIn)
        {
            case PieceColor.None:
                goalCreate = (GameObject)Instantiate(prefabGoal);
                break;
            case PieceColor.White:
                goalCreate = (GameObject)Instantiate(prefabGoalWhite);
                break;
            case PieceColor.Black:
            // Black and any colour not listed share the black goal prefab.
            default:
                goalCreate = (GameObject)Instantiate(prefabGoalBlack);
                break;
        }

        Goal goal = (Goal)goalCreate.GetComponent(typeof(Goal));
        goal.PlaceOnBoard(x, y, colorIn, fLid);
    }

    // arrows
    // must be called once at the start for each type to load proper prefab
    void CreateArrowPool(Arrow.ArrowType type, int numArrows)
    {
        int i = ArrowTypeToIndex(type);

        // An existing slot is reused, so a repeat call only runs Setup again with the new count
        // and type.
        if (aArrowPool[i] == null)
            aArrowPool[i] = new ArrowPool();

        aArrowPool[i].Setup(numArrows, type);
    }

    /// <summary>
    /// Adds one to the pool's count when an arrow returns; no upper limit is checked here.
    /// </summary>
    public void ReturnArrowToPool(Arrow.ArrowType type)
    {
        int i = ArrowTypeToIndex(type);
        aArrowPool[i].IncrementCount();
    }

    /// <summary>
    /// Returns null for a type whose pool has not been created yet.
    /// </summary>
    public ArrowPool GetArrowPool(Arrow.ArrowType type)
    {
        int i = ArrowTypeToIndex(type);
        return aArrowPool[i];
    }

    /// <summary>
    /// Returns the arrows left to lay. GetCountIncludingUsed is a different total, and
    /// RotateSelectedArrowPool and SelectFirstArrowPool use it to decide whether a pool can be
    /// selected at all.
    /// </summary>
    public int GetArrowCount(Arrow.ArrowType type)
    {
        int i = ArrowTypeToIndex(type);
        return aArrowPool[i].GetCount();
    }

    public int GetSelectedArrowPool()
    {
        return iPoolSelected;
    }

    /// <summary>
    /// Moves the selection to the next pool, in index order with wrap-around, whose total including
    /// used arrows is above zero. If no other pool qualifies, the selection stays where it is. For
    /// example, with pools 0 and 2 non-empty and pool 2 selected, the loop tries 0 first and
    /// selects it.
    /// </summary>
    public void RotateSelectedArrowPool()
    {
        // with no pool selected the loop below would never wrap back to iPoolSelected
        if (iPoolSelected < 0)
        {
            SelectFirstArrowPool();
            return;
        }

        // Starting one past the current index and stopping on return to it visits every other pool
        // once. From index 1 it tries 2 and then 0.
        for (int i = (iPoolSelected+1)%cArrowPool; /*stop when wrap, but don't print errors for this funny case */ i != iPoolSelected; i = (i + 1) % cArrowPool)
        {
            if (aArrowPool[i].GetCountIncludingUsed() > 0)
            {
                SetSelectedArrowPool(i);
                return;
            }
        }
    }

    /// <summary>
    /// Stores the value as is. Callers pass an index from 0 to cArrowPool-1, taken from the loops
    /// above.
    /// </summary>
    public void SetSelectedArrowPool(int typ)
    {
        iPoolSelected = typ;
    }

    /// <summary>
    /// x and y must be on the board, because the grid is indexed directly. Returns the Arrow
    /// component of the placed object, or null for an empty square.
    /// </summary>
    public Arrow GetArrowAtPos(int x, int y)
    {
        Arrow arrowReturn = null;

        GameObject tempArrow = aarrowPlaced[x, y];
        if (tempArrow != null)
        {
            arrowReturn = (Arrow)tempArrow.GetComponent(typeof(Arrow));
        }

        return arrowReturn;
    }

    /// <summary>
    /// Selects the first arrow pool that has a non-zero count, including arrows already in use.
    /// </summary>
    public void SelectFirstArrowPool()
    {
        for (int i = 0; i < cArrowPool; i++)
        {
            // If every pool is empty or missing, the selection is left unchanged, which after a
            // first reset is -1.
            if (aArrowPool[i] != null && aArrowPool[i].GetCountIncludingUsed() > 0)
            {
                SetSelectedArrowPool(i);
                break;
            }
        }
    }

    /// <summary>
    /// Records a lost pawn and refreshes the display strings. Losses play no part in the win test
    /// in IncrementSafePawn.
    /// </summary>
    public void DecrementPawn()
    {
        cPawnLost++;
        UpdatePawnCounts();
    }

    public void IncrementSafePawn()
    {
        cPawnSaved++;

        UpdatePawnCounts();
        // The win fires on exact equality with the launched total. With 5 pawns launched, LevelWon
        // runs on the fifth IncrementSafePawn call and not on any earlier one.
        if (cPawn == cPawnSaved)
        {
            Globals.controller.LevelWon();
 
        }      
    }

    public void DecrementKey()
    {
        cKey--;
    }

    /// <summary>
    /// Reset to zero by ResetPuzzle and raised again as the level's keys are created.
    /// </summary>
    public int GetKeyCount()
    {
        return cKey;
    }

    /// <summary>
    /// Formats both counters as plain decimal text. Every counter change and every reset calls
    /// this, so the getters return current text from the first reset on.
    /// </summary>
    public void UpdatePawnCounts()
    {
        szPawnsLost = string.Format("{0}", cPawnLost);
        szPawnsSafe = string.Format("{0}", cPawnSaved);
    }
    public string GetSafeCount() { return szPawnsSafe; }
    public string GetLostCount() { return szPawnsLost; }

    /// <summary>
    /// Every pool lookup passes through here. It relies on the enum values lining up with the pool
    /// indices from 0 to cArrowPool-1.
    /// </summary>
    int ArrowTypeToIndex(Arrow.ArrowType type)
    {
        return (int)type;
    }


    // Arrow Controls
    public void SelectArrow(GameObject gObjArrow)
    {
        // The object must carry an Arrow component. It is flagged selected and becomes
        // arrowSelected without unselecting the previous arrow, so callers such as HandlePress
        // call UnselectArrow first.
        Arrow arrow = (Arrow)gObjArrow.GetComponent(typeof(Arrow));
        arrow.SetSelected(true);
        arrowSelected = arrow;
    }
    
    public void UnselectArrow()
    {
        // Does nothing when no arrow is selected, so callers may call it without checking first.
        if (arrowSelected != null)
        {
            arrowSelected.SetSelected(false);
            arrowSelected = null;
        }

    }

    // attempts to place an arrow from the selected pool at board position x, y
    public bool PlaceArrow(int iPoolSelected, int x, int y)
    {
        // The parameter hides the field of the same name, and the pool used is the one passed in.
        // An occupied square returns false and changes nothing.
        GameObject arrowTest = aarrowPlaced[x, y];

        if (arrowTest != null)
            return false;

        ArrowPool arrowPool = aArrowPool[iPoolSelected];

        if (arrowPool.GetCount() > 0)
        {
            // decrement pool but use variables from increment
            aArrowPool[iPoolSelected].DecrementCount();
            // The new arrow is created at the pool's world position and then flies to the square,
            // so it visibly leaves the pool.
            Vector3 posFrom = aArrowPool[iPoolSelected].GetWorldPosition();

            GameObject goNew = (GameObject)Instantiate(prefabArrow[iPoolSelected], posFrom, Quaternion.identity);

            Arrow arrow = (Arrow)(goNew.GetComponent(typeof(Arrow)));
            arrow.Set(arrowPool.type, posFrom, Vector3.right, Arrow.ArrowState.selected);

            Quaternion rotation = new Quaternion();
            // The rotation is assigned, not combined, so any orientation the prefab had is
            // replaced by one that turns the forward axis to world up.
            rotation.SetFromToRotation(Vector3.forward, Vector3.up);
            goNew.transform.rotation = rotation;

            arrow.FlyTo(Globals.board.PosFromXY(x, y));

            aarrowPlaced[x, y] = goNew;				// add to board matrix for 1-time and quick lookup
            Globals.controller.SetControlsRewindOnly();

            // The new arrow becomes the selection. Any earlier selection is not cleared here;
            // HandlePress clears it before calling.
            this.arrowSelected = arrow;

            // Needs an AudioSource on this GameObject; HandlePress uses the same source for the
            // alert sound.
            AudioSource source = (AudioSource)this.GetComponent(typeof(AudioSource));
            source.Play();
            // Placement ends by calling SetPause(true) on the controller, and the drag overload
            // does the same.
            Globals.controller.SetPause(true);
        }

        // it was selected already, but something wasn't available
        return true;
    }

    /// <summary>
    /// Places an arrow object that already exists, such as one being dropped after a drag. Pool
    /// counts are left alone, and an occupied square returns false so that HandleRelease can send
    /// the arrow back.
    /// </summary>
    public bool PlaceArrow(GameObject goArrow, int x, int y)
    {
        GameObject arrowTest = aarrowPlaced[x, y];

        if (arrowTest != null)
            return false;

        // we get the arrow not in the drag state so do not update pool count!
        Arrow arrow = (Arrow)(goArrow.GetComponent(typeof(Arrow)));
        // Only the state is set, not the whole arrow through Set, so the arrow keeps its own type.
        arrow.state = Arrow.ArrowState.selected;
        arrow.FlyTo(Globals.board.PosFromXY(x, y));

        aarrowPlaced[x, y] = goArrow;				// add to board matrix for 1-time and quick lookup

        Globals.controller.SetControlsRewindOnly();

        this.arrowSelected = arrow;

        // reset the drag start so the next mouse down starts a fresh drag
        dragStartPos = Vector3.zero;

        // the GameObject must have an audio source or this will be troublesome
        AudioSource source = (AudioSource) this.GetComponent(typeof(AudioSource));
        source.Play();

        Globals.controller.SetPause(true);

        return true;
    }

    /// <summary>
    /// The square is cleared before the arrow moves away, so the next press already sees it free.
    /// An object without an Arrow component leaves the grid untouched.
    /// </summary>
    public void PickupArrow(GameObject arrowIn, int x, int y, bool fDrag)
    {

        Arrow arrow = (Arrow)arrowIn.GetComponent(typeof(Arrow));
        if (arrow != null)
        {
            arrow.SetSelected(false);
            // x and y must be the square the arrow occupied, because the grid entry is cleared by
            // those coordinates rather than by searching for the object.
            aarrowPlaced[x, y] = null;
            Globals.controller.SetControlsRewindOnly();
            // fDrag chooses between having the arrow follow the mouse and flying it back to its
            // pool.
            if (fDrag)
                arrow.StartDragging();
            else
                arrow.FlyBack();
        }

    }

    /// <summary>
    /// The Time.time of the last press that found nothing to lay; it stays zero until that first
    /// happens.
    /// </summary>
    public float ShakeSelectedPoolStart() { return shakeSelectedPoolStart; }
    // MAIN CONTROLLER HELPER
    public bool ChangedIsPlaying(bool fPlaying)
    { 
        // Returns true only when play is starting, after dropping any selected arrow. Stopping
        // play returns false and leaves all state alone.
        bool fChangedRetVal = false;
        // when play starts, unselect any selected arrow
        if (fPlaying)
        {
            if (arrowSelected != null)
            {
                this.UnselectArrow();
            }

            fChangedRetVal = true;
        }


        return fChangedRetVal;
    }

    /// <summary>
    /// Lets other scripts mark the current frame's press as consumed. LateUpdate clears the flag
    /// after one read, so it affects a single frame.
    /// </summary>
    public void SetSelectAlreadyHandled()
    {
        fSelectAlreadyHandled = true;
    }

    ////////////////////////////
    // MOUSE INPUT
    // Read after every Update, so that a press that an arrow's selector handled in its Update, or
    // that came with a reset, does not act on the board as well.
    void LateUpdate()
    {
        // Jump cycles the pools on every frame it is pressed, independently of the Select handling
        // below.
        if (Input.GetButtonDown("Jump"))
        {
            RotateSelectedArrowPool();
        }

        // The flag is copied and then cleared, so it suppresses at most one frame's press.
        bool fHandled = fSelectAlreadyHandled;
        fSelectAlreadyHandled = false;

        // Exactly one branch runs each frame: pressed this frame, held, or up. HandleRelease
        // therefore runs on every frame the button is up, and it returns early unless a drag or
        // toggle is pending.
        if (Input.GetButtonDown("Select"))
        {
            if (!fHandled)
                HandlePress();
        }
        else if (Input.GetButton("Select"))
        {
            // holding on an arrow and moving far enough picks it up
            if (dragStartPos != Vector3.zero && Vector3.Distance(Input.mousePosition, dragStartPos) > DIST_BEFORE_DRAG_STARTS)
                StartDrag();
        }
        else
        {
            HandleRelease();
        }
    }

    /// <summary>
    /// Resolves a new press into one of three outcomes: lay a new arrow on an empty square, sound
    /// the alert when nothing can be laid, or select the arrow on the square and arm a drag. A
    /// press that misses layer 8 or falls outside the grid only clears the drag state.
    /// </summary>
    void HandlePress()
    {
        Vector3 pos;
        int x, y;

        // Cleared first, so an early return cannot leave an old drag armed or an old toggle
        // pending.
        dragStartPos = Vector3.zero;
        fClickedOnAlreadySelected = false;
        if (!GetPositionOfMouseOver(out pos) || !XYFromPosition(pos, out x, out y))
            return;

        Arrow arrow = GetArrowAtPos(x, y);
        if (arrow == null)
        {
            UnselectArrow();
            // Both a selected pool and a positive remaining count are required; otherwise the
            // alert path runs.
            if (iPoolSelected >= 0 && aArrowPool[iPoolSelected].GetCount() > 0)
            {
                PlaceArrow(iPoolSelected, x, y);
            }
            else
            {
                // nothing left to lay: shake the selected pool and sound the alert
                shakeSelectedPoolStart = Time.time;
                // audio is this component's AudioSource, the same one PlaceArrow plays.
                audio.PlayOneShot(alertSound);
            }
            return;
        }

        // A press on the selected arrow drops the selection once released without a drag.
        fClickedOnAlreadySelected = (arrow == arrowSelected);
        if (!fClickedOnAlreadySelected)
        {
            UnselectArrow();
            SelectArrow(arrow.gameObject);
        }
        // Arms a drag. LateUpdate starts it once the held mouse moves more than 15 screen units
        // from here; moving from (100,100) to (110,112) is about 15.6 units, which is enough.
        dragStartPos = Input.mousePosition;
        // Stores the square so that StartDrag picks up this arrow even after the mouse has left
        // it.
        dragFromBoardCoords = new Vector2(x, y);
    }

    /// <summary>
    /// The drag and toggle are disarmed before the pickup, so the release that follows a drag does
    /// not also run the toggle unselect.
    /// </summary>
    void StartDrag()
    {
        int x = (int)dragFromBoardCoords.x;
        int y = (int)dragFromBoardCoords.y;

        dragStartPos = Vector3.zero;
        fClickedOnAlreadySelected = false;
        UnselectArrow();
        Arrow arrow = GetArrowAtPos(x, y);
        // Nothing happens if the stored square holds no arrow by the time the drag starts.
        if (arrow != null)
        {
            PickupArrow(arrow.gameObject, x, y, true);
            arrowDragged = arrow;
        }
    }

    // A dragged arrow lands on the free square under the mouse, else flies back to its pool.
    void HandleRelease()
    {
        Vector3 pos;
        int x, y;

        // A click and release on the already selected arrow, with no drag between them, ends here
        // and drops the selection.
        if (fClickedOnAlreadySelected)
        {
            UnselectArrow();
            fClickedOnAlreadySelected = false;
        }
        dragStartPos = Vector3.zero;
        if (arrowDragged == null)
            return;

        // The mouse must hit the board, map to a square, and that square must be free; otherwise
        // FlyBack sends the arrow back to its pool. Dropping it on its old square works, because
        // PickupArrow cleared that square.
        if (!GetPositionOfMouseOver(out pos) || !XYFromPosition(pos, out x, out y) || !PlaceArrow(arrowDragged.gameObject, x, y))
            arrowDragged.FlyBack();
        // Cleared in both outcomes, so later releases do nothing until another drag starts.
        arrowDragged = null;
    }

    // returns false if the level does not exist
    public bool  ResetPuzzle(bool fFirstTime)
    {
        // Stays true unless the level number has no case in the switch below.
        bool retval = true;
        // Makes LateUpdate ignore a Select press in the frame of a reset; the flag is set again at
        // the end.
        fSelectAlreadyHandled = true;

        // Destroy all the old pieces from the level
        GameObject[] aobjTemp;

        // Objects tagged resetsWithPuzzle are rebuilt on every reset, while those tagged
        // resetsWithLevel are cleared only on a first reset.
        aobjTemp = GameObject.FindGameObjectsWithTag("resetsWithPuzzle");

        foreach (GameObject obj in aobjTemp)
            Destroy(obj);

        // on the first reset of a level also destroy the objects that live for the whole level
        if (fFirstTime)
        {
            aobjTemp = GameObject.FindGameObjectsWithTag("resetsWithLevel");
            foreach (GameObject obj in aobjTemp)
                Destroy(obj);
        }

	
        // Counters restart with each attempt, while arrow pools are set up only when fFirstTime is
        // true.
        cPawnSaved = 0;
        cPawnLost = 0;
        cPawn = 0;
        cKey = 0;
        UpdatePawnCounts();
        

        #region NewPieceInitialization

		#region LEVELS100S
		// Each case lays out one level in grid coordinates, where -1 and 8 put launchers and goals
		// one square outside an 8 by 8 grid. On a first reset it also sets all three pools.
		// Negative level numbers are matched the same way as positive ones.
		switch(Globals.controller.GetCurrentLevel())
		{

			case 100:
				// The launcher at (-1,4) sends 5 pawns right along row 4 toward the goal at (8,4);
				// PosFromXY puts the launcher at world x = -3.
				CreatePawnLauncher(-1,4,Vector3.right,5,PieceColor.White,PieceColor.White);
				CreateGoal(8,4,PieceColor.None,false);
				CreateNPP(PieceType.Rook, PieceColor.Black, 2, 7);
				CreateNPP(PieceType.Rook, PieceColor.Black, 4, 0);
				CreateNPP(PieceType.Rook, PieceColor.Black, 6, 7);
				CreateChecker(2, 2);
				CreateChecker(4, 5);
				CreateChecker(6, 2);
				// All three pools are created even when a count is zero, so every slot of
				// aArrowPool is filled for the code that indexes it later.
				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,9);
					CreateArrowPool(Arrow.ArrowType.black,0);
					CreateArrowPool(Arrow.ArrowType.white,0);
				}


				break;

			case -101:
				CreatePawnLauncher(-1, 3, Vector3.right, 8, PieceColor.White, PieceColor.White);
				// With two launchers of 8, cPawn becomes 16, so pawns from both launchers must
				// arrive before LevelWon runs.
				CreatePawnLauncher(4, -1, Vector3.forward, 8, PieceColor.Black, PieceColor.Black);
				CreateGoal(8, 3, PieceColor.White, false);
				CreateGoal(4, 8, PieceColor.Black, false);
				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green, 0);
					CreateArrowPool(Arrow.ArrowType.black, 6);
					CreateArrowPool(Arrow.ArrowType.white, 6);
				}
				break;

			case 101:
				// A launcher at y = 8 sits above the top row, and Vector3.back lowers world z,
				// which is grid y, so its pawns move down the board.
				CreatePawnLauncher(6, 8, Vector3.back, 6, PieceColor.White, PieceColor.Black);
				CreateGoal(0, -1, PieceColor.None, false);
				// Each two-square checker pairs adjacent squares: here (2,7) with (2,6) down a
				// column, and below (1,2) with (0,2) along a row.
				CreateChecker(2, 7, 2, 6);
				CreateChecker(2, 5, 2, 4);
				CreateChecker(2, 3, 2, 2);
				CreateChecker(1, 2, 0, 2);
				CreateChecker(2, 2, 3, 2);
				CreateChecker(4, 2, 5, 2);
				CreateChecker(6, 2, 7, 2);
				CreateChecker(2, 0, 2, 1);
				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green, 0);
					CreateArrowPool(Arrow.ArrowType.black, 5);
					CreateArrowPool(Arrow.ArrowType.white, 5);
				}
				break;

			case 102:
				CreatePawnLauncher(0, 8, Vector3.back, 5, PieceColor.White, PieceColor.White);
				// The seven keys created here start GetKeyCount at 7.
				CreateKey(1, 5);
				CreateKey(5, 5);
				CreateKey(2, 4);
				CreateKey(3, 3);
				CreateKey(6, 3);
				CreateKey(2, 2);
				CreateKey(4, 2);
				CreateGoal(8, 1, PieceColor.None, true);
				CreateChecker(1, 6);
				CreateChecker(3, 6);
				CreateChecker(5, 6);
				CreateChecker(1, 4);
				CreateChecker(3, 4);
				CreateChecker(5, 4);
				CreateChecker(1, 2);
				CreateChecker(3, 2);
				CreateChecker(5, 2);
				CreateChecker(3, 5);
				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green, 11);
					CreateArrowPool(Arrow.ArrowType.black, 0);
					CreateArrowPool(Arrow.ArrowType.white, 0);
				}
				break;

			case -104:
				//x,y increasing left to right, and >>from top down<<
                CreatePawnLauncher(7,8,Vector3.back,8,PieceColor.White,PieceColor.White);
			    CreateGoal(3,-1,PieceColor.None,false);
                CreateNPP(PieceType.Bishop,PieceColor.White,0,3);
                CreateNPP(PieceType.Rook,PieceColor.Black,1,0);

				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green, 6);
					CreateArrowPool(Arrow.ArrowType.black, 0);
					CreateArrowPool(Arrow.ArrowType.white, 0);
				}
				break;

			case -105:
				//x,y increasing left to right, and >>from bottom up<<
				CreatePawnLauncher(-1, 0, Vector3.right, 8, PieceColor.White, PieceColor.White);
				CreateGoal(-1, 2, PieceColor.None, false);
				CreateChecker(1, 4);
				CreateChecker(4, 1);
				CreateChecker(5, 3);
				CreateChecker(5, 6);
				CreateChecker(7, 5);
				CreateNPP(PieceType.King, PieceColor.Black, 0, 7);
				CreateNPP(PieceType.Bishop, PieceColor.Black, 2, 3);
				CreateNPP(PieceType.Rook, PieceColor.Black, 7, 3);
				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green, 12);
					CreateArrowPool(Arrow.ArrowType.black, 0);
					CreateArrowPool(Arrow.ArrowType.white, 0);
				}
				break;

			case -106:
				// The two launcher colours differ here, White and then Black, and both are
				// forwarded unchanged.
				CreatePawnLauncher(-1, 3, Vector3.right, 8, PieceColor.White, PieceColor.Black);
				CreateGoal(8, 3, PieceColor.None, true);
				CreateChecker(4, 1);
				CreateChecker(4, 3);
				CreateChecker(4, 5);
				CreateChecker(5, 2, 5, 1);
				CreateChecker(5, 5, 5, 4);
				CreateKey(4, 2);
				CreateKey(4, 4);

				if (fFirstTime)
				{

				CreateArrowPool(Arrow.ArrowType.green,3);
				CreateArrowPool(Arrow.ArrowType.black,3);
				CreateArrowPool(Arrow.ArrowType.white,3);
				}
				break;
				
			case 103:
				// Two launchers of 5 set cPawn to 10.
				CreatePawnLauncher(1,8,Vector3.back,5,PieceColor.White,PieceColor.None);
                CreatePawnLauncher(2, 8, Vector3.back, 5, PieceColor.White, PieceColor.None);
				CreateKey(4,3);
				CreateKey(5,3);
				CreateGoal(5,-1,PieceColor.None,true);
                CreateNPP(PieceType.Rook, PieceColor.Black, 2, 3);
				CreateChecker(1,4);
				CreateChecker(2,4);
                CreateChecker(3, 4, 3, 3);
                
				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,9);
					CreateArrowPool(Arrow.ArrowType.black,0);
					CreateArrowPool(Arrow.ArrowType.white,0);
				}
				break;

			case 104:
				CreatePawnLauncher(4,8,Vector3.back,6,PieceColor.White,PieceColor.Black);
				// The four corner keys start cKey at 4.
				CreateKey(0,0);
                CreateKey(0, 7);
                CreateKey(7, 0);
                CreateKey(7, 7);
				CreateGoal(4,-1,PieceColor.None,true);
                CreateNPP(PieceType.King,PieceColor.White,1,1);
                CreateNPP(PieceType.King, PieceColor.Black, 1, 6);
                CreateNPP(PieceType.King, PieceColor.White, 6, 6);
                CreateNPP(PieceType.King, PieceColor.Black, 6, 1);
				
				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,0);
					CreateArrowPool(Arrow.ArrowType.black,9);
					CreateArrowPool(Arrow.ArrowType.white,9);
				}
				break;

			case 105:
				CreatePawnLauncher(2,8,Vector3.back,5,PieceColor.White,PieceColor.None);
				CreateKey(5,3);
				CreateKey(6,3);
				CreateGoal(8,3,PieceColor.None,true);
				

				CreateNPP(PieceType.Rook,PieceColor.Black,1,3);
				CreateNPP(PieceType.King,PieceColor.White,0,1);

				CreateChecker(2,4,2,3);

				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,9);		
					CreateArrowPool(Arrow.ArrowType.black,0);
					CreateArrowPool(Arrow.ArrowType.white,0);
				}
				break;

			case 106:			
				CreatePawnLauncher(-1,3,Vector3.right,4,PieceColor.Black,PieceColor.Black);
				CreateGoal(8,3,PieceColor.None,false);

				CreateNPP(PieceType.Rook,PieceColor.Black,2,2);
				CreateNPP(PieceType.Rook,PieceColor.White,6,7);
				CreateNPP(PieceType.Rook,PieceColor.White,5,0);


				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,9);		
					CreateArrowPool(Arrow.ArrowType.black,0);
					CreateArrowPool(Arrow.ArrowType.white,0);
				}
				break;

			case 107:
				// Each launcher here has one colour set to None, which is passed through like any
				// other value.
				CreatePawnLauncher(3,8,Vector3.back,3,PieceColor.None,PieceColor.Black);
				CreatePawnLauncher(2,8,Vector3.back,3,PieceColor.White,PieceColor.None);
				CreateGoal(8,5,PieceColor.None,true);

				CreateChecker(2,3);
				CreateChecker(5,3);

				CreateChecker(1,2,0,2);
				CreateChecker(7,2,6,2);
				CreateChecker(4,2);
                CreateChecker(1, 1);
                CreateChecker(2, 1);
                CreateChecker(6, 1);

				CreateKey(2,2);
				CreateKey(0,0);
				CreateKey(7,0);


				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,0);		
					CreateArrowPool(Arrow.ArrowType.black,14);
					CreateArrowPool(Arrow.ArrowType.white,10);
				}
				break;

			case 109:
				CreatePawnLauncher(3,8,Vector3.back,4,PieceColor.White,PieceColor.None);
				CreateGoal(3,-1,PieceColor.None,false);

				// The checker pairs in this level are all orthogonally adjacent and fill most of
				// the grid row by row.
				CreateChecker(0,6,1,6);
				CreateChecker(2,6,3,6);
				CreateChecker(5,6,4,6);
				CreateChecker(6,6,7,6);

				CreateChecker(1,5,0,5);
				CreateChecker(3,5,2,5);
				CreateChecker(5,5,6,5);

				CreateChecker(0,4,1,4);
				CreateChecker(3,4,2,4);
				CreateChecker(4,4,4,5);
				CreateChecker(6,4,5,4);
				CreateChecker(7,4,7,5);
	
				CreateChecker(1,3,0,3);
				CreateChecker(2,3,3,3);
				CreateChecker(5,3,4,3);
				CreateChecker(7,3,6,3);

				CreateChecker(1,2,0,2);
				CreateChecker(4,2,5,2);
				CreateChecker(6,2,7,2);

				CreateChecker(3,1,3,2);
				CreateChecker(4,0,4,1);
				CreateChecker(5,1,6,1);
				CreateChecker(5,0,6,0);

				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,8);		
					CreateArrowPool(Arrow.ArrowType.black,0);
					CreateArrowPool(Arrow.ArrowType.white,0);
				}
				break;

			case -113:
				CreatePawnLauncher(3,8,Vector3.back,8,PieceColor.Black, PieceColor.Black);
				CreateGoal(4,-1,PieceColor.None,false);

                CreateNPP(PieceType.King, PieceColor.Black,3,4);
                CreateNPP(PieceType.Rook, PieceColor.White, 0, 3);
                CreateNPP(PieceType.Rook,PieceColor.White,7,2);
                CreateNPP(PieceType.Rook,PieceColor.White,0,1);

				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green, 20);
					CreateArrowPool(Arrow.ArrowType.black, 0);
					CreateArrowPool(Arrow.ArrowType.white, 0);
				}
				break;

            case -114:
                CreatePawnLauncher(1, 8, Vector3.back, 4, PieceColor.None, PieceColor.White);
                CreatePawnLauncher(6, 8, Vector3.back, 4, PieceColor.White, PieceColor.None);
                CreateGoal(3, -1, PieceColor.None, false);

                CreateChecker(2, 4);
                CreateChecker(3, 4);
                CreateChecker(4, 4);
                CreateChecker(5, 4);

                CreateChecker(2, 3, 2, 2);
                CreateChecker(5, 3, 5, 2);
                CreateChecker(3, 2);
                CreateChecker(4, 2);

                CreateNPP(PieceType.Rook, PieceColor.Black, 4, 3);
                CreateNPP(PieceType.Bishop, PieceColor.Black, 3, 3);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 0);
                    CreateArrowPool(Arrow.ArrowType.black, 0);
                    CreateArrowPool(Arrow.ArrowType.white, 7);
                }
                break;

            case 108:
                CreatePawnLauncher(8, 3, Vector3.left, 5, PieceColor.White, PieceColor.White);
                CreateGoal(4, -1, PieceColor.None, true);

                CreateChecker(1, 4);
                CreateChecker(1, 2);
                CreateChecker(4, 6);

                CreateKey(1, 3);
                CreateKey(6, 0);

                CreateNPP(PieceType.Rook, PieceColor.White, 4, 3);
                CreateNPP(PieceType.Rook, PieceColor.Black, 2, 0);
                CreateNPP(PieceType.Rook, PieceColor.Black, 0, 6);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 0);
                    CreateArrowPool(Arrow.ArrowType.black, 0);
                    CreateArrowPool(Arrow.ArrowType.white, 13);
                }
                break;

            case -116:
                CreatePawnLauncher(3, 8, Vector3.back, 8, PieceColor.Black, PieceColor.White);
                CreateGoal(3, -1, PieceColor.None, false);

                CreateChecker(2, 7, 2, 6);
                CreateChecker(6, 7, 6, 6);
                CreateChecker(4, 6, 4, 7);
                
                CreateChecker(0, 5, 1, 5);
                CreateChecker(3, 5, 4, 5);
                CreateChecker(5, 5, 6, 5);

                CreateChecker(6, 4, 5, 4);
                CreateChecker(7, 4);
                CreateChecker(1, 3, 0, 3);
                CreateChecker(2, 3, 2, 4);
                CreateChecker(4, 3, 5, 3);
                
                CreateChecker(4, 2, 4, 1);
                CreateChecker(6, 2, 5, 2);

                CreateChecker(0, 1, 0, 2);
                CreateChecker(3, 1);
                CreateChecker(7, 1, 7, 2);

                CreateChecker(1, 0, 0, 0);
                CreateChecker(6, 0, 7, 0);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 1);
                    CreateArrowPool(Arrow.ArrowType.black, 8);
                    CreateArrowPool(Arrow.ArrowType.white, 8);
                }
                break;


            case -117:
                // A single launcher of 12 sets cPawn to 12, the largest single launcher in these
                // levels.
                CreatePawnLauncher(8, 5, Vector3.left, 12, PieceColor.Black, PieceColor.White);
                CreateGoal(8, 1, PieceColor.None, true);

                CreateChecker(0, 7);
                CreateChecker(1, 6);
                CreateChecker(2, 5);
                CreateChecker(3, 4);
                CreateChecker(4, 3, 4, 4);
                CreateChecker(5, 2, 5, 3);
                CreateChecker(6, 1);
                CreateChecker(7, 0);

                CreateKey(2, 4);
                CreateKey(3, 3);
                CreateKey(4, 2);
                CreateKey(5, 1);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 1);
                    CreateArrowPool(Arrow.ArrowType.black, 11);
                    CreateArrowPool(Arrow.ArrowType.white, 11);
                }
                break;


            case -118:
                // A launcher at y = -1 moving forward raises grid y, entering from below row 0.
                CreatePawnLauncher(0, -1, Vector3.forward, 8, PieceColor.Black, PieceColor.White);
                CreateGoal(8, 4, PieceColor.Black, true);
                CreateGoal(8, 1, PieceColor.White, true);

                CreateNPP(PieceType.King, PieceColor.Black, 2, 1);
                CreateNPP(PieceType.King, PieceColor.White, 2, 4);

                CreateNPP(PieceType.King, PieceColor.White, 6, 1);
                CreateNPP(PieceType.King, PieceColor.Black, 6, 4);

                CreateKey(2,2);
                CreateKey(2,3);

                CreateKey(6,2);
                CreateKey(6,3);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 0);
                    CreateArrowPool(Arrow.ArrowType.black, 9);
                    CreateArrowPool(Arrow.ArrowType.white, 9);
                }
                break;


            case -119:
                // Four launchers of one pawn each, one on each side of the board, give cPawn 4.
                CreatePawnLauncher(-1, 3, Vector3.right, 1, PieceColor.Black, PieceColor.None);
                CreatePawnLauncher(4, -1, Vector3.forward, 1, PieceColor.None, PieceColor.Black);
                CreatePawnLauncher(8, 4, Vector3.left, 1, PieceColor.White, PieceColor.None);
                CreatePawnLauncher(3, 8, Vector3.back, 1, PieceColor.None, PieceColor.White);
                CreateGoal(-1, 0, PieceColor.White, false);
                CreateGoal(8, 7, PieceColor.Black, false);

                CreateChecker(0, 7);
                CreateChecker(1, 6);

                CreateChecker(2, 5, 3, 5);
                CreateChecker(5, 5, 4, 5);

                CreateChecker(2, 3, 2, 4);
                CreateChecker(3, 4, 3, 3);
                CreateChecker(4, 4, 4, 3);
                CreateChecker(5, 3, 5, 4);

                CreateChecker(2, 2, 3, 2);
                CreateChecker(4, 2, 5, 2);

                CreateChecker(6, 1);
                CreateChecker(7, 0);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 0);
                    CreateArrowPool(Arrow.ArrowType.black, 8);
                    CreateArrowPool(Arrow.ArrowType.white, 8);
                }
                break;


            case 110:
                CreatePawnLauncher(6, 8, Vector3.back, 5, PieceColor.White, PieceColor.White);
                CreateGoal(2, -1, PieceColor.None, true);
                CreateChecker(5, 4);

                CreateKey(0, 7);
                CreateKey(7, 0);
        
                CreateNPP(PieceType.Rook, PieceColor.Black, 0, 4);
                CreateNPP(PieceType.Rook, PieceColor.Black, 0, 0);
                CreateNPP(PieceType.Rook, PieceColor.White, 2, 2);

                CreateNPP(PieceType.King, PieceColor.Black, 4, 1);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 0);
                    CreateArrowPool(Arrow.ArrowType.black, 0);
                    CreateArrowPool(Arrow.ArrowType.white, 11);
                }
                break;

            case 111:
                CreatePawnLauncher(3, 8, Vector3.back, 5, PieceColor.Black, PieceColor.None);
                CreatePawnLauncher(4, 8, Vector3.back, 5, PieceColor.White, PieceColor.None);
                CreateGoal(3, -1, PieceColor.Black, false);
                CreateGoal(4, -1, PieceColor.White, false);

                CreateNPP(PieceType.Rook, PieceColor.Black, 1, 5);
                CreateNPP(PieceType.Rook, PieceColor.Black, 6, 2);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 10);
                    CreateArrowPool(Arrow.ArrowType.black, 0);
                    CreateArrowPool(Arrow.ArrowType.white, 0);
                }
                break;

            case -122:
                // Two launchers of 2 give cPawn 4, with two goals on different edges.
                CreatePawnLauncher(-1, 1, Vector3.right, 2, PieceColor.Black, PieceColor.White);
                CreatePawnLauncher(-1, 2, Vector3.right, 2, PieceColor.Black, PieceColor.White);
                CreateGoal(2, -1, PieceColor.None, true);
                CreateGoal(8, 5, PieceColor.None, true);
                CreateChecker(4, 3, 5, 3);

                CreateNPP(PieceType.Bishop, PieceColor.Black, 0, 7);
                CreateNPP(PieceType.Bishop, PieceColor.White, 1, 7);
                CreateNPP(PieceType.King, PieceColor.Black, 4, 7);
                CreateKey(4, 6);
                CreateNPP(PieceType.King, PieceColor.White, 7, 7);
                CreateKey(7, 6);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 0);
                    CreateArrowPool(Arrow.ArrowType.black, 15);
                    CreateArrowPool(Arrow.ArrowType.white, 15);
                }
                break;


            case 112:
                CreatePawnLauncher(5, 8, Vector3.back, 8, PieceColor.White, PieceColor.Black);
                CreateGoal(-1, 1, PieceColor.Black, true);
                CreateGoal(8, 1, PieceColor.White, true);


                CreateNPP(PieceType.Rook, PieceColor.Black, 3, 3);

                CreateChecker(0, 0);
                CreateChecker(0, 2);

                CreateKey(0,1);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 4);
                    CreateArrowPool(Arrow.ArrowType.black, 4);
                    CreateArrowPool(Arrow.ArrowType.white, 4);
                }
                break;

            case 113:
                CreatePawnLauncher(-1, 2, Vector3.right, 5, PieceColor.White, PieceColor.White);
                CreatePawnLauncher(8, 6, Vector3.left, 5, PieceColor.Black, PieceColor.Black);
                CreateGoal(-1, 4, PieceColor.Black, false);
                CreateGoal(8, 4, PieceColor.White, false);

                CreateNPP(PieceType.Rook, PieceColor.Black, 5, 5);
                CreateNPP(PieceType.Rook, PieceColor.White, 2, 0);


                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 4);
                    CreateArrowPool(Arrow.ArrowType.black, 4);
                    CreateArrowPool(Arrow.ArrowType.white, 4);
                }
                break;

            case 114:
                CreatePawnLauncher(2, 8, Vector3.back, 8, PieceColor.White, PieceColor.Black);
                CreateGoal(2, -1, PieceColor.None, false);

                CreateNPP(PieceType.King, PieceColor.White, 4, 6);
                CreateNPP(PieceType.Rook, PieceColor.White, 7, 5);
                CreateNPP(PieceType.Rook, PieceColor.Black, 6, 4);

                CreateChecker(4, 3);
                CreateChecker(5, 3);
                CreateChecker(6, 3);
                CreateChecker(7, 3);

                CreateNPP(PieceType.King, PieceColor.Black, 4, 2);
                CreateNPP(PieceType.Rook, PieceColor.Black, 7, 1);
                CreateNPP(PieceType.Rook, PieceColor.White, 6, 0);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 6);
                    CreateArrowPool(Arrow.ArrowType.black, 6);
                    CreateArrowPool(Arrow.ArrowType.white, 6);
                }
                break;

            case -126:
                CreatePawnLauncher(5, 8, Vector3.back, 8, PieceColor.Black, PieceColor.White);
                CreateGoal(2, -1, PieceColor.None, false);

                CreateNPP(PieceType.Rook, PieceColor.Black, 3, 3);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 0);
                    CreateArrowPool(Arrow.ArrowType.black, 10);
                    CreateArrowPool(Arrow.ArrowType.white, 10);
                }
                break;


            case -127:
                CreatePawnLauncher(2, 8, Vector3.back, 6, PieceColor.Black, PieceColor.None);
                CreatePawnLauncher(3, 8, Vector3.back, 8, PieceColor.White, PieceColor.None);
                CreateGoal(8, 3, PieceColor.None, false);

                CreateNPP(PieceType.Rook, PieceColor.White, 0, 3);
                CreateNPP(PieceType.Rook, PieceColor.White, 7, 0);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 5);
                    CreateArrowPool(Arrow.ArrowType.black, 5);
                    CreateArrowPool(Arrow.ArrowType.white, 5);
                }
                break;

            case -128:
                CreatePawnLauncher(-1, 3, Vector3.right, 8, PieceColor.White, PieceColor.White);
                CreatePawnLauncher(-1, 4, Vector3.right, 8, PieceColor.Black, PieceColor.Black);
                CreateGoal(8, 4, PieceColor.None, true);
                CreateChecker(3, 5);
                CreateChecker(4, 5);

                CreateNPP(PieceType.Queen, PieceColor.Black, 4, 6);
                CreateNPP(PieceType.Rook, PieceColor.White, 2, 1);

                CreateKey(6, 1);
                CreateKey(6, 6);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 0);
                    CreateArrowPool(Arrow.ArrowType.black, 12);
                    CreateArrowPool(Arrow.ArrowType.white, 12);
                }
                break;


            case -129:
                // Launchers of 1 and 8 give cPawn 9.
                CreatePawnLauncher(-1, 3, Vector3.right, 1, PieceColor.White, PieceColor.White);
                CreatePawnLauncher(4, 8, Vector3.back, 8, PieceColor.Black, PieceColor.Black);
                CreateGoal(-1, 4, PieceColor.None, true);

                CreateNPP(PieceType.Rook, PieceColor.Black, 0, 0);
                CreateNPP(PieceType.Rook, PieceColor.Black, 1, 0);
                CreateChecker(0, 1);
                CreateChecker(1, 1);

                CreateNPP(PieceType.Rook, PieceColor.Black, 7, 6);
                CreateNPP(PieceType.Rook, PieceColor.Black, 7, 7);
                CreateNPP(PieceType.King, PieceColor.White, 6, 1);

                CreateKey(7, 0);

                if (fFirstTime)
                {
                    CreateArrowPool(Arrow.ArrowType.green, 0);
                    CreateArrowPool(Arrow.ArrowType.black, 12);
                    CreateArrowPool(Arrow.ArrowType.white, 12);
                }
                break;

		#endregion
		
        #region LEVELS1S
        
            case 1:
				// A single launcher sends pawns straight across row 4 to the goal on the far edge,
				// with no pieces on the board.
				CreatePawnLauncher(-1,4,Vector3.right,4,PieceColor.White,PieceColor.White);

				CreateGoal(8,4,PieceColor.None,false);

				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,0);
					CreateArrowPool(Arrow.ArrowType.black,0);
					CreateArrowPool(Arrow.ArrowType.white,0);
				}
				break;

            case 2:
				CreatePawnLauncher(-1,4,Vector3.right,4,PieceColor.White,PieceColor.White);
				CreateGoal(8,3,PieceColor.None,false);
				
				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,5);
					CreateArrowPool(Arrow.ArrowType.black,0);
					CreateArrowPool(Arrow.ArrowType.white,0);
				}
				break;
            case 3:
				CreatePawnLauncher(-1,4,Vector3.right,4,PieceColor.White,PieceColor.White);
				CreateGoal(8,4,PieceColor.None,false);
				CreateChecker(4,4);
				CreateChecker(2,3);
				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,5);
					CreateArrowPool(Arrow.ArrowType.black,0);
					CreateArrowPool(Arrow.ArrowType.white,0);
				}
				break;

            case 4:
				CreatePawnLauncher(-1,4,Vector3.right,4,PieceColor.White,PieceColor.White);
                CreateGoal(8, 3, PieceColor.None, true);
				CreateKey(3,3);
				CreateKey(5,5);

				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,8);
					CreateArrowPool(Arrow.ArrowType.black,0);
					CreateArrowPool(Arrow.ArrowType.white,0);
				}
				break;

            case 5:
				CreatePawnLauncher(-1,4,Vector3.right,4,PieceColor.White,PieceColor.White);
				CreatePawnLauncher(8,4,Vector3.left,4,PieceColor.Black,PieceColor.Black);
				// Two launchers face each other along row 4, and the goal sits at (4,8) above the
				// top row.
				CreateGoal(4,8,PieceColor.None,false);

				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,0);
					CreateArrowPool(Arrow.ArrowType.black,6);
					CreateArrowPool(Arrow.ArrowType.white,6);
				}
				break;

            case 6:
				// One launcher feeds two goals of different colours on the same edge, at (-1,4)
				// and (-1,2).
				CreatePawnLauncher(8,3,Vector3.left,8,PieceColor.White,PieceColor.Black);          
				CreateGoal(-1,4,PieceColor.White,false);
				CreateGoal(-1,2,PieceColor.Black,false);

				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,0);
					CreateArrowPool(Arrow.ArrowType.black,6);
					CreateArrowPool(Arrow.ArrowType.white,6);
				}
				break;

            case 7:
				CreatePawnLauncher(-1,4,Vector3.right,8,PieceColor.Black,PieceColor.Black);          
				CreateGoal(8,3,PieceColor.None,false);
				
				//pieces
				CreateNPP(PieceType.King,PieceColor.Black,6,5);
				CreateNPP(PieceType.King,PieceColor.White,3,3);

				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,8);
					CreateArrowPool(Arrow.ArrowType.black,0);
					CreateArrowPool(Arrow.ArrowType.white,0);
				}
				break;

            case 8:
				CreatePawnLauncher(8,4,Vector3.left,6,PieceColor.Black,PieceColor.Black);        
				CreateGoal(-1,3,PieceColor.None,false);

				//pieces
				CreateNPP(PieceType.Rook,PieceColor.White,4,6);
				CreateNPP(PieceType.King,PieceColor.Black,3,2);

				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,8);
					CreateArrowPool(Arrow.ArrowType.black,0);
					CreateArrowPool(Arrow.ArrowType.white,0);
				}
				break;

            case 9:
				CreatePawnLauncher(8,5,Vector3.left,4,PieceColor.White,PieceColor.None);   
				CreatePawnLauncher(8,3,Vector3.left,4,PieceColor.Black,PieceColor.None);        
				CreateGoal(-1,3,PieceColor.None,false);

				//pieces
				CreateChecker(4,7,4,6);
				CreateChecker(4,4,4,5);
				CreateChecker(4,3,4,2);
				CreateChecker(4,0,4,1);

				if (fFirstTime)
				{
					CreateArrowPool(Arrow.ArrowType.green,8);
					CreateArrowPool(Arrow.ArrowType.black,0);
					CreateArrowPool(Arrow.ArrowType.white,0);
				}
				break;

            #endregion
		    // An unknown level number creates nothing and returns false, but the title below is
		    // still set.
		    default:
			    retval = false;
			    break;
		}
		#endregion

		// finally switch the label to match the new level name
		string szLevelTitle = Puzzles.GetPuzzleName(Globals.controller.GetCurrentLevel());
		GameObject goTitle = GameObject.Find("guiTitle");
		goTitle.guiText.text = szLevelTitle;


        // Set again so that LateUpdate ignores a Select press arriving in the same frame as the
        // reset.
        fSelectAlreadyHandled = true;

        // Only a first load picks the starting pool; later resets keep whichever pool the player
        // had selected.
        if (fFirstTime)
        {
            SelectFirstArrowPool();
        }

        return retval;
	}
    enum GameState { playing, paused }



}
