/*
 * Keeps per-type arrow counts for a pool: a total and an unused count, with the unused count
 * cached as display text and a GUI rectangle that is turned into a world position. The constructor
 * makes an empty green pool. Setup sets both counts to the same value. After that, only the unused
 * count goes up or down, and the cached string is rebuilt on each change.
 */
using UnityEngine;

public class ArrowPool  {

    // Arrows in pool
    public int cArrow;

    // Arrows unused
    public int cArrowUnused;

    // Type of all arrows in this pool
    public Arrow.ArrowType type;

    // Drawing position
    private Rect r;
    private string strCount;

    // Constructor
    public ArrowPool() {
        Setup(0, Arrow.ArrowType.green);
    }

    /// <summary>
    /// Both counts start equal, so every arrow in a freshly set pool counts as unused.
    /// </summary>
    public void Setup(int cArrowIn, Arrow.ArrowType typeIn) {
        cArrow = cArrowIn;
        cArrowUnused = cArrowIn;
        type = typeIn;
        UpdateString();
    }  

    public int GetCount() {
        return cArrowUnused;
    }

    public void IncrementCount() {
        cArrowUnused++;
        UpdateString();
    }

    public void DecrementCount() {
        // There is no lower bound, so decrementing at zero gives -1, and that is what the cached
        // string then shows.
        cArrowUnused--;
        UpdateString();
    }

    public string GetCountAsString() {
        return strCount;
    }

    public int GetCountIncludingUsed() {
        return cArrow;
    }

    private void UpdateString() {
        strCount = string.Format("{0}", cArrowUnused);
    }

    public void SetRectPosition(Rect rIn) {
        r = rIn;
    }

    public Rect GetRectPosition() {
        return r;
    }

    /// <summary>
    /// The rect is in GUI coordinates, where y grows downward, so the centre's y is flipped against
    /// Screen.height; for example, r=(10,20,40,60) on a 600-high screen gives screen point
    /// (30,550), taken 40 units past the near clip plane.
    /// </summary>
    public Vector3 GetWorldPosition() {
       
        // Move from middle of screen rect down number of pool units
        Vector3 posScreen = new Vector3(r.x + (r.width/2), Screen.height - r.y - (r.height/2), Camera.mainCamera.nearClipPlane + 40);
        return Camera.mainCamera.ScreenToWorldPoint(posScreen);
    }

}
