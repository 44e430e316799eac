/*
 * Builds a tile grid whose size comes from this object's x and z scale, then lets a painter slide
 * across it and paint every free tile it passes. prepare walks each environment child that has a
 * HouseObjectInfo: its footprint tiles become blocking walls, or the painter's start tile if it
 * carries the start tag. prepare then spawns the painter on the first start tile. MovePainter
 * needs prepare to have run first, because it reads painter and painterController. Each slide
 * raises one of two static events, and painterIsMovingNow blocks new moves until the current
 * slide's tween ends.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BoardController : MonoBehaviour
{
    public enum MOVE_SIDE
    {
        UNKNOWN,
        RIGHT,
        LEFT,
        UP,
        DOWN
    }

    /// <summary>
    /// Static events, so listeners subscribe without a board reference and hear moves from every
    /// board. MovePainter raises one of them per accepted call, passing the requested direction.
    /// </summary>
    public delegate void OnFailedMovement(BoardController.MOVE_SIDE side);
    public static event OnFailedMovement onFailedMovement;
    public delegate void OnSuccessMovement(BoardController.MOVE_SIDE side);
    public static event OnSuccessMovement onSuccessMovement;

    public GameObject tilePrefab;
    public GameObject painterPrefab;
    public GameObject tilesParent;
    public GameObject environmentParent;

    /// <summary>
    /// Filled by prepare in row order with x changing fastest, so the index of a tile is z_pos *
    /// width + x_pos.
    /// </summary>
    public List<TileController> tiles = new List<TileController>();

    public TileController painter;
    public PainterController painterController;

    /// <summary>
    /// Set when a slide starts and cleared in the slide tween's end callback. MovePainter returns
    /// at once while it is true.
    /// </summary>
    bool painterIsMovingNow = false;

    /// <summary>
    /// Only read here: when true, the landing bounce after a slide is skipped.
    /// </summary>
    public bool boardCompleted = false;

    public void prepare(){

        // Casting to int drops fractions, so a scale of (5, 1, 3) gives a 5 by 3 grid of 15 tiles.
        int tiles_x = (int)this.transform.localScale.x;
        int tiles_z = (int)this.transform.localScale.z;

        int tiles_count = tiles_x * tiles_z;

        int x = 0;
        int y = 0;

        for (int i=0;i < tiles_count; i++){

            GameObject tile_object = Object.Instantiate(tilePrefab, tilesParent.transform);
            TileController tile = tile_object.GetComponent<TileController>();
            tiles.Add(tile);

            // The 0.5 offset centres tile (x, y) in the unit square from x to x+1. The small y
            // lift puts tiles just above the board plane.
            tile_object.transform.localPosition = new Vector3(0.5f + x, 0.005f, 0.5f + y);
            tile.x_pos = x;
            tile.z_pos = y;

            // Steps in row order: with a width of 3 the tiles go (0,0), (1,0), (2,0), (0,1) and so
            // on.
            x++;
            if (x >= tiles_x){
                x = 0;
                y++;
            }

            if (y >= tiles_z){
                y = 0;
            }
          

        }

        foreach (Transform child in environmentParent.transform)
        {

            HouseObjectInfo info = child.gameObject.GetComponent<HouseObjectInfo>();

            if (info != null){

                Vector2 start = new Vector2(child.localPosition.x, child.localPosition.z );
                // The size is stored one less than the footprint, so start plus size is the last
                // covered tile. A 2x3 object at (4,1) covers x 4..5 and y 1..3.
                Vector2 size = new Vector2(info.size_x - 1, info.size_y - 1);

                Vector2 pointsToCheck = start;
                bool finished = false;

                // Walks the footprint row by row. For a 2x2 object at (0,0) it visits (0,0),
                // (1,0), (0,1) and (1,1), and stops once both coordinates reach the far corner.
                while (!finished) {

                    TileController tile = GetTile((int)pointsToCheck.x, (int)pointsToCheck.y);

                    // Start markers only flag their tile and hide the marker object. The tile is
                    // not marked used, so the painter can later slide across it.
                    if (child.gameObject.tag == "PainterStartPos") {
                        tile.isPainterStartTile = true;
                        child.gameObject.SetActive(false);
                    } else  if (tile != null) {
                        tile.isUsed = true;
                        tile.GetComponent<MeshRenderer>().material.color = Var.getWallColor(Var.getEnviromentColor());
                    } 

                    if ((int)pointsToCheck.x >= (int)start.x + (int)size.x && (int)pointsToCheck.y >= (int)start.y + (int)size.y) {
                        finished = true;
                        break;
                    } 

                    pointsToCheck.x++;
                    if ((int)pointsToCheck.x > (int)start.x + (int)size.x && (int)pointsToCheck.y < (int)start.y + (int)size.y){ 
                        pointsToCheck.y++;
                        pointsToCheck.x = start.x;
                    }


                }
            }


        }


        // Only the first start tile in row order gets a painter, and the return ends prepare
        // there. The painter stays hidden until something else activates it.
        for (int i=0;i < tiles.Count; i++){

            TileController tile = tiles[i];

            if (tile.isPainterStartTile){
                GameObject p_object = Object.Instantiate(painterPrefab, tilesParent.transform);
                painter = p_object.GetComponent<TileController>();
                painterController = painter.gameObject.GetComponent<PainterController>();
                painterController.prepare(Var.getCurrentCharacterType());
                painter.gameObject.SetActive(false);

                // Casting a tile centre such as 2.5 gives 2, which matches that tile's x_pos or
                // z_pos, so GetTile can find the painter's neighbours.
                painter.x_pos = (int)tile.transform.localPosition.x;
                painter.z_pos = (int)tile.transform.localPosition.z;

                p_object.transform.localPosition = new Vector3(tile.transform.localPosition.x, tile.transform.localPosition.y + 0.001f, tile.transform.localPosition.z);

                return;
            }

        }

    }
    
    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Steps from the painter's cell in the given direction, collecting free tiles until it reaches
    /// a used tile or leaves the grid. If it found at least one, it animates the slide and paints;
    /// otherwise it raises onFailedMovement.
    /// </summary>
    public void MovePainter(BoardController.MOVE_SIDE side){

        if (painterIsMovingNow) return;


        TileController lastTileToMove = null;

        bool checkerIsWorking = true;

        int x_to_check = painter.x_pos;
        int z_to_check = painter.z_pos;

        int findedTiles = 0;

        // Only the ROLLER type changes this angle. Other types keep 0, so they turn to face 0
        // degrees on every move.
        float degree_val = 0.0f;

        List<TileController> tilesToPaint = new List<TileController>();

        while (checkerIsWorking){

            if (side == BoardController.MOVE_SIDE.UP){
                z_to_check++;
                if (painterController.charType == Var.CHARACTER_TYPE.ROLLER){
                    degree_val = -90.0f;
                }
            } else if (side == BoardController.MOVE_SIDE.DOWN){
                z_to_check--;
                if (painterController.charType == Var.CHARACTER_TYPE.ROLLER){
                    degree_val = 90.0f;
                }
            } else if (side == BoardController.MOVE_SIDE.LEFT){
                x_to_check--;
                if (painterController.charType == Var.CHARACTER_TYPE.ROLLER){
                    degree_val = 180.0f;
                }
            } else if (side == BoardController.MOVE_SIDE.RIGHT){
                x_to_check++;
                if (painterController.charType == Var.CHARACTER_TYPE.ROLLER){
                    degree_val = 0.0f;
                }
            }
                
            // Counts the blocking step too, so it is one more than the number of tiles painted.
            // Three free tiles followed by a wall give 4, so move_time is 0.035 × 4 = 0.14 s.
            findedTiles++;
                
            TileController tile = GetTile(x_to_check, z_to_check);
                
            if (tile != null){
                if (!tile.isUsed) {
                    lastTileToMove = tile;

                    tilesToPaint.Add(tile);
                } else {
                    checkerIsWorking = false;
                }
                    
            } else {
                checkerIsWorking = false;
            }

        }


        if (lastTileToMove != null) {

            
            if (BoardController.onSuccessMovement != null){
                BoardController.onSuccessMovement(side);
            }

            SoundSingleton.Instance.playSound ("paint_"+Random.Range (1, 7));

            // Kills the previous turn by its id, so two rotation tweens never drive the painter at
            // the same time.
            DOTween.Kill(22123, false);
            painter.transform.DOLocalRotateQuaternion(Quaternion.Euler(0.0f, degree_val, 0.0f), 0.1f)
                    .SetEase(Ease.InOutSine, 1, 2.3f)
                    .SetId(22123);

            painterIsMovingNow = true;

            // Keeps the painter's own height and takes only x and z from the last free tile.
            Vector3 pos = new Vector3(lastTileToMove.transform.localPosition.x, painter.transform.localPosition.y, lastTileToMove.transform.localPosition.z);

            float sec = 0.035f;

            float move_time = sec * findedTiles;

            Sequence seq_move_sequence = DOTween.Sequence();
            seq_move_sequence.Append(painter.transform.DOLocalMove(pos, move_time, false));
            // The logical x_pos and z_pos update only when the move ends. During the slide they
            // still hold the start cell, while painterIsMovingNow keeps new moves out.
            seq_move_sequence.AppendCallback(() => {
                painterIsMovingNow = false;         
                painter.x_pos = lastTileToMove.x_pos;
                painter.z_pos = lastTileToMove.z_pos;

                if (TapticEngine.isHapticSupported() && TapticEngine.is_HapticEnabled()){
                    TapticEngine.TriggerLight ();
                }

                if (!boardCompleted){

                    // Kills any running bounce, pops the scale to 1.15, then springs it back to 1
                    // over 0.4 s.
                    DOTween.Kill(2221113, false);
                    float sizeScale = 1.15f;
                    painter.transform.localScale = new Vector3(sizeScale, sizeScale, sizeScale);
                    painter.transform.DOScale(Vector3.one, 0.40f)
                        .SetEase(Ease.OutElastic, 1, 0.25f)
                        .SetId(2221113);

                }

            });

            // Tile i is painted after sec × i, so the colour follows the painter: tile 0 at once,
            // tile 2 at 0.07 s. tileToPaint is declared inside the loop body, so each callback
            // captures its own tile.
            for (int i=0;i < tilesToPaint.Count; i++){

                TileController tileToPaint = tilesToPaint[i];

                Sequence seq_paint_sequence = DOTween.Sequence();
                seq_paint_sequence.AppendInterval(sec * i);
                seq_paint_sequence.AppendCallback(() => {
                    tileToPaint.isPainted = true;
                    PaintTile(tileToPaint);
                });

            }

            return;
        }

        // Reached only when the very first step hits a wall or the grid edge.
        if (BoardController.onFailedMovement != null){
            BoardController.onFailedMovement(side);
        }

        
    }

    /// <summary>
    /// Uses the painter's paintType, so painterController must already be set by prepare.
    /// </summary>
    public void PaintTile(TileController tile){
        tile.GetComponent<MeshRenderer>().material.color = Var.getWallColor(painterController.paintType);
    }


    /// <summary>
    /// Linear scan over every tile. A null result means the cell is off the grid, and MovePainter
    /// and prepare treat that as an edge.
    /// </summary>
    public TileController GetTile(int x, int y){

        for (int i=0;i < tiles.Count; i++){
            TileController tile = tiles[i];
            if (tile.x_pos == x && tile.z_pos == y){
                return tile;
            }
        }

        return null;
    }



}
