using UnityEngine;

public class WallController : MonoBehaviour
{
    public BoardController board;
    public GameObject envirenment;

    public bool canPaint = false;
    public bool wallSuccessfullyCompleted = false;

    // A swipe counts once the pointer has moved this many pixels.
    public float swipeThreshold = 50.0f;

    Vector3 swipeStart;
    bool swiping = false;

    // Every tile that is not used is painted.
    public bool isFullyPainted {
        get {
            foreach (TileController tile in board.tiles){
                if (!tile.isUsed && !tile.isPainted) return false;
            }
            return true;
        }
    }

    public void prepare(){
        board.prepare();

        // No move ever covers the tile the painter starts on, so it is painted at once.
        TileController startTile = board.GetTile(board.painter.x_pos, board.painter.z_pos);
        startTile.isPainted = true;
        board.PaintTile(startTile);
    }

    public void showPainter(bool show){
        board.painter.gameObject.SetActive(show);
    }

    public void hidePainter(){
        showPainter(false);
    }

    // Only the board's own plane is hidden, not its tiles.
    public void hideBoard(){
        board.GetComponent<MeshRenderer>().enabled = false;
    }

    void Update()
    {
        if (!canPaint) return;

        // The mouse members follow the first touch, so this reads touch and mouse alike.
        if (Input.GetMouseButtonDown(0)){
            swipeStart = Input.mousePosition;
            swiping = true;
        } else if (swiping && (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))){
            Vector3 delta = Input.mousePosition - swipeStart;
            if (Mathf.Abs(delta.x) < swipeThreshold && Mathf.Abs(delta.y) < swipeThreshold) return;

            // One move a swipe; the larger axis wins.
            swiping = false;
            if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)){
                board.MovePainter(delta.x > 0 ? BoardController.MOVE_SIDE.RIGHT : BoardController.MOVE_SIDE.LEFT);
            } else {
                board.MovePainter(delta.y > 0 ? BoardController.MOVE_SIDE.UP : BoardController.MOVE_SIDE.DOWN);
            }
        }
    }
}
