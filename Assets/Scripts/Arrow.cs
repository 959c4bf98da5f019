using UnityEngine;

public class Arrow : MonoBehaviour {

    // Constants
    private const float flyToDuration = 0.25f;
    
    public enum ArrowState {
        placed = 0,
        selected,
        flying_selected,
        flying_unselected,
        dragging
    }

    public enum ArrowType {
        green = 0,
        white,
        black
    }

    public ArrowState state = ArrowState.placed;
    public ArrowType type = ArrowType.green;
    public Vector3 dir = Vector3.left;

    // We save quat for a kludge we need on return to the pool
    private Quaternion quat = new Quaternion();

    // A green selector arrow above our current arrow has ~ 2.25 length and is aligned to arrow
    public GameObject prefabSelector;

    // Instance of selector arrow.
    private GameObject instanceSelector = null;

    // For flying arrow back and forth
    private Vector3 flyToPosition;
    private Vector3 flyFromPosition;
    private Vector3 poolPosition;
    private float flyToTimeStart;
    private bool fFlyToPool;


    // For dragging we gotta save some stuff
    private Vector3 dragStartPos;

    // For dragging we keep track of current press at selector
    public float relativeX = 0f;
    public float relativeY = 0f;

    // Hardwire, again for quick test
    private float sizeSelectorArrows = 2.0f;
    private float widSelectorArrows = 1.8f;

    // Use this for initialization
    void Start() {

    }

    public void Set(ArrowType typeIn, Vector3 startPosIn, Vector3 dirIn, ArrowState stateIn) {
        type = typeIn;
        poolPosition = startPosIn;
        Set(dirIn);
        state = stateIn;
    }

    public void Set(Vector3 dirIn) {
        dir = dirIn;
        Quaternion newQuat = new Quaternion();
        // Base turn from forward to up, applied before the direction turn so the model lies flat
        // facing its direction.
        quat.SetFromToRotation(Vector3.forward, Vector3.up); 
        // The model's rest heading is +x; it is turned from there toward dirIn.
        newQuat.SetFromToRotation(Vector3.right, dirIn);
        transform.rotation = newQuat * quat;
        // Any direction change drops selection and destroys the selector.
        SetSelected(false);
    }

    public void SetSelected(bool fSelected) {

        if (fSelected) {

            // A flying arrow only records the selection; the selector is made once it lands.
            if (!IsFlying()) {

                // Hilight our arrow
                state = ArrowState.selected;

                // Create instance of selector arrow above it.
	                instanceSelector =  (GameObject ) Instantiate(prefabSelector, gameObject.transform.position, Quaternion.identity); 

                    // This works, but turns out to not be particularly pretty...
                    instanceSelector.transform.Translate(0, 0.5f, 0);
                    // Lifted half a unit above the arrow and turned half round so its arms match
                    // the click tests below.
                    instanceSelector.transform.Rotate(Vector3.up * 180.0f);

            }
            else {
                // Can't really hilight a flying Arrow, but flag it as selected for knowledge about how it behaves when it lands.
                state = ArrowState.flying_selected;
            }
        }
        else {
            if (!IsFlying()) {
                // No longer selected, back to normal
                state = ArrowState.placed;
            }
            else {
                // Can't do much about a flying arrow, but flag it so we know how to treat it.
                state = ArrowState.flying_unselected;
            }

            // Destroy our selector
            if (instanceSelector != null) {
                Destroy(instanceSelector);
                instanceSelector = null;
            }
        }

    }

    // Update is called once per frame
    void Update() {

	     // Here dependent on state, check for click on selector, or Fly() if necessary.
            if (state == ArrowState.selected) {
                // Handle clicking on our selector
                bool fClick = Input.GetButtonDown("Select") && SelectorHandleClick();

                if (fClick) {
                    // If we cliked on one of our selector arrows, tell our board we've handled the click so
                    // it can pretend not to have been clicked at all...
                    Globals.board.SetSelectAlreadyHandled();
                }
                else {
                    Vector3 dirChange = Vector3.zero;
                    // Otherwise, arrow keys in case we don't have a mouse or want to use it
                    if (Input.GetButtonDown("SelectLeft")) {
                        dirChange = Vector3.left;
                    }
                    else if (Input.GetButtonDown("SelectRight")) {
                        dirChange = Vector3.right;
                    }
                    else if (Input.GetButtonDown("SelectUp")) {
                        dirChange = Vector3.forward;
                    }
                    else if (Input.GetButtonDown("SelectDown")) {
                        dirChange = Vector3.back;
                    }
                    else if (Input.GetButtonDown("SelectDelete")) {
                        int x;
                        int y;
                        Globals.board.XYFromPosition(transform.position, out x, out y);
                        Globals.board.PickupArrow(gameObject, x, y, false);
                    }
                    if (dirChange != Vector3.zero) {
                        Set(dirChange);
                        Globals.board.UnselectArrow();
                        // After a turn the arrow is unselected and the controller is switched to
                        // rewind only.
                        Globals.controller.SetControlsRewindOnly();
                    }

                }
            }
            else
            if (IsFlying()) {
        // Fly ourselves if necessary
                transform.position = Vector3.Lerp(flyFromPosition, flyToPosition,
                    Mathf.Clamp01((Time.realtimeSinceStartup - flyToTimeStart) / flyToDuration));
                // The landing step runs on the first frame past the duration, after the final
                // position is already set.
                if (Time.realtimeSinceStartup > (flyToTimeStart + flyToDuration)) {
                    if (fFlyToPool) {
                        // Destroy only takes effect at frame end, so returning the pool count
                        // after it still runs.
                        Destroy(gameObject);
                        Globals.board.ReturnArrowToPool(type);
                    }
                    else {
                        // We won't have any other messager service to selected ourselves once the flight is done, so do it now
                        // and we'll move back on an update pass.
                        bool fWasSelected;
                        // Landing restores the selected or placed state chosen during flight, then
                        // rebuilds or removes the selector to match.
                        fWasSelected = (state == ArrowState.flying_selected);
                        if (fWasSelected) {
                            state = ArrowState.selected;
                        }
                        else {
                            state = ArrowState.placed;
                        }
                        SetSelected(fWasSelected);
                    }
                }
            }
            else if (state == ArrowState.dragging) {
                // Move to to where we say it should go
                Vector3 pos;
                // While dragging, the arrow follows the board point under the mouse each frame.
                Globals.board.GetPositionOfMouseOver(out pos);
                transform.position = pos;
            }
    }

    public bool IsFlying() {
        return state == ArrowState.flying_selected || state == ArrowState.flying_unselected;
    }

    public bool IsDragging() {
        return state == ArrowState.dragging;
    }

    // Fly to position and put in selected state via end of callback
    // Fly to is handled externally/elsewhere, so it shouldn't need the pool
    public void FlyTo(Vector3 position) {
     
        // Just start a flight from our current position to intended position, and set state.  We'll
        // put in select state on our way back in Update()
        flyFromPosition = transform.position;
        flyToTimeStart = Time.realtimeSinceStartup;
        flyToPosition = position;
        // Arrival always ends selected unless SetSelected(false) is called mid flight.
        state = ArrowState.flying_selected;
        fFlyToPool = false;
    }

    // Fly back to pool, return to pool on finish
    public void FlyBack() {

        flyToPosition = poolPosition;
        flyFromPosition = transform.position;
        flyToTimeStart = Time.realtimeSinceStartup;
        // Pool-bound flights land unselected and destroy the arrow instead of placing it.
        state = ArrowState.flying_unselected;
        fFlyToPool = true;
    }


    public bool SelectorHandleClick() {

        bool fHandlingClick = false;

        if (instanceSelector != null) {
            // Figure out where it clicked on our selector instance
            Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            // Only colliders on layer 9 are hit, so the arrow and board are ignored.
            int mask = 1 << 9; // layer 9 is selector
            if (Physics.Raycast(ray, out hit, 1000f, mask)) {
                Vector3 dirChanged = Vector3.zero;
                Vector3 vec = hit.point;

                // Compute our relative clicked position to our selector widget
                relativeX = instanceSelector.transform.position.x - vec.x;
                relativeY = instanceSelector.transform.position.z - vec.z;

                // Change orientation of intended arrow if it's a direction click
                fHandlingClick = true;

                // A direction arm counts when the click is more than 2 units out along one axis
                // and within 1.8 across.
                if ((relativeX < -sizeSelectorArrows) && (Mathf.Abs(relativeY) < widSelectorArrows)) {
                    // Right click
                    dirChanged = Vector3.right;
                }
                else if ((relativeX > sizeSelectorArrows) && (Mathf.Abs(relativeY) < widSelectorArrows)) {
                    // Left click
                    dirChanged = Vector3.left;
                }
                else if ((relativeY < -sizeSelectorArrows) && (Mathf.Abs(relativeX) < widSelectorArrows)) {
                    // Down click--direction towards camera--yes z is up in unity, long story.
                    dirChanged = Vector3.forward;
                }
                else if ((relativeY > sizeSelectorArrows) && (Mathf.Abs(relativeX) < widSelectorArrows)) {
                    // Up click, direction away from camera
                    dirChanged = Vector3.back;
                }
                else if (relativeY < -sizeSelectorArrows && relativeX > widSelectorArrows) {
                    // Pick up this arrow
                    int x;
                    int y;
                    Globals.board.XYFromPosition(transform.position, out x, out y);
                    Globals.board.PickupArrow(gameObject, x, y, false);
                }
                else {
                    // Forget any click
                    SetSelected(false);
                    fHandlingClick = false;
                }

                // Process any direction clicks
                if (dirChanged != Vector3.zero) {

                    // Sound plays only for direction changes, not pickups.
                    audio.Play();

                    Set(dirChanged);
                    // Deselct our "real" arrow
                    Globals.board.UnselectArrow();
                    Globals.controller.SetControlsRewindOnly();
                }
            } 
        }
        return fHandlingClick;
    }

    public void StartDragging() {
        state = ArrowState.dragging;
    }

}
