/*
 * A draggable 2x2 piece that follows the mouse while held, snaps to the tile under its child
 * collider when dropped, and is registered and scored if placement succeeds. SetPiece toggles
 * pick-up and drop. UnsetPiece then checks the current tile, PiecePlace.CanPlace and overlap with
 * other pieces, and ends in Validate or InvalidAttempt. Validate and Invalidate add or remove the
 * piece in PiecePlace and tint it grey or red. Scene references are found in Start, so the public
 * methods expect Start to have run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SgLib;

public class GamePiece : MonoBehaviour {
    public bool m_follow = false;
    public bool m_set = false;
    public bool m_valid = false;
    public bool m_followOffCenter = false;
    public bool m_intersecting = false;
    public Coordinate m_coord;
    public Vector3 m_startingPosition;
    public Vector3 m_round1Position;

    protected SpriteRenderer m_renderer;
    protected CameraController m_cameraController;
    protected RoundController m_roundController;
    protected GridManager m_gridManager;
    protected PiecePlace m_piecePlace;
    public PieceType m_pieceType;
    public Color m_startColor;
    public int m_positiveScore;
    public int m_negativeScore;
    public static WarningText m_warningText;
    public Collider2D m_getterCollider;

    void Awake() {
        // Taken in Awake, before anything moves the piece, so Reset returns it to its spawn spot.
        m_startingPosition = transform.localPosition;
    }

    void Start() {
        m_renderer = GetComponent<SpriteRenderer>();
        m_cameraController = FindObjectOfType<CameraController>();
        m_roundController = FindObjectOfType<RoundController>();
        m_piecePlace = FindObjectOfType<PiecePlace>();
        m_gridManager = FindObjectOfType<GridManager>();
        // Expects a GamePieceTiler child with a Collider2D. This collider is the one tested
        // against the current tile on drop.
        m_getterCollider = GetComponentInChildren<GamePieceTiler>().GetComponent<Collider2D>();
    } 
    public void Reset() {
        transform.localPosition = m_startingPosition;
    }   
    void Update() {
        if(m_follow) {
            Vector3 targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            targetPos.z = 0f;
            // Subtracting Vector3.left adds 0.5 on x and subtracting transform.up lowers by 0.5,
            // so with no rotation a cursor at (3,4) puts the piece at (3.5,3.5).
            transform.position = targetPos - Vector3.left * (0.5f) - transform.up * (0.5f);
        }
    }
    public void setup(int x_, int y_) {
        m_coord.x = x_;
        m_coord.y = y_;
    }
    public int GetPositiveScore() {
        return m_positiveScore;
    }
    public int GetNegativeScore() {
        return m_negativeScore;
    }
    /// <summary>
    /// Sums over the 2x2 footprint, so m_coord.x + 1 and m_coord.y + 1 must be inside m_tiles. A
    /// Port piece scores port expansion, any other type scores mineral extraction. Food 2 and
    /// tourism 1 on all four tiles gives a negative score of -12.
    /// </summary>
    public virtual void GetScore() {
        m_positiveScore = 0;
        m_negativeScore = 0;
        if(m_set) {
            // Falls back to a lookup by object name when Start has not filled the reference yet.
            if(m_gridManager == null) m_gridManager = GameObject.Find("GridManager").GetComponent<GridManager>();
            List<GameTile> tiles = new List<GameTile>();
            tiles.Add(m_gridManager.m_tiles[m_coord.x, m_coord.y]);
            tiles.Add(m_gridManager.m_tiles[m_coord.x + 1, m_coord.y]);
            tiles.Add(m_gridManager.m_tiles[m_coord.x, m_coord.y + 1]);
            tiles.Add(m_gridManager.m_tiles[m_coord.x + 1, m_coord.y + 1]);
            
            foreach(GameTile tile in tiles) {
                m_positiveScore += tile.GetScore(m_pieceType == PieceType.Port ? MapMode.PortExpansion : MapMode.MineralExtraction);
                m_negativeScore -= tile.GetScore(MapMode.FoodSecurity);
                m_negativeScore -= tile.GetScore(MapMode.TourismPotential);
            }
        }
    }
    public void SetPiece() {
        // Only the piece PiecePlace already holds, or any piece when none is held, can be picked
        // up or dropped.
        if(m_piecePlace.m_currentPiece == null || m_piecePlace.m_currentPiece == this) {
            if(m_follow) {
                // Freezes the camera on the drop, when m_follow goes from true to false. The
                // tile-checking branch of UnsetPiece clears it again.
                m_cameraController.m_frozen = true; 
            }
            m_follow = !m_follow;
            if(m_follow) {
                m_valid = false;
                // Picking up always invalidates first, zeroing scores and removing the piece from
                // PiecePlace, so a moved piece counts again only after a new successful placement.
                Invalidate();
                m_piecePlace.m_currentPiece = this;
                m_piecePlace.UpdateExpansions();
            }
            else {            
                m_renderer.color = Color.white;        
            }
        }
    }

    public virtual void Invalidate() {
        m_set = false;
        m_positiveScore = 0;
        m_negativeScore = 0;
        m_renderer.color = Color.red;
        m_piecePlace.RemovePiece(this);
    }

    void OnTriggerStay2D(Collider2D other_) {
        GamePiece otherPiece = other_.GetComponent<GamePiece>();
        if(otherPiece != null) {
            m_intersecting = true;
            return;
        }
    }

    void OnTriggerExit2D(Collider2D other_) {
        // Clears on leaving any collider, not only another piece. OnTriggerStay2D sets it again
        // while an overlap remains.
        m_intersecting = false;
    }

    public virtual void Validate() {
        // An overlapping piece is left as it is here. Callers apply the red tint through
        // InvalidAttempt.
        if(!m_intersecting) {
            m_set = true;
            m_valid = true;
            m_renderer.color = Color.grey;
            m_piecePlace.AddPiece(this);
        }
    }

    public virtual void UnsetPiece() {
        // Acts only after SetPiece has dropped this piece (m_follow false) while it is still
        // PiecePlace's current piece.
        if(!m_follow && m_piecePlace.m_currentPiece == this && !m_intersecting) {
            m_cameraController.m_frozen = false;
            if(m_piecePlace.m_currentTile != null && m_getterCollider.IsTouching(m_piecePlace.m_currentTile.GetComponent<Collider2D>())) {
                var coord = m_piecePlace.m_currentTile.GetCoordinate();
                m_coord = coord;
                // Moves the piece half a tile right and half a tile down from the tile's position
                // before any placement check.
                transform.position = new Vector3(m_piecePlace.m_currentTile.transform.position.x + GridManager.TileSize/2,
                                                 m_piecePlace.m_currentTile.transform.position.y - GridManager.TileSize/2,
                                                 0);
                // CanPlace gets the snapped coordinate. A refusal leaves the piece red at the
                // snapped spot.
                if(!m_piecePlace.CanPlace(coord.x, coord.y)) {
                        InvalidAttempt();
                        return;
                }
                Validate();
            }
            else {       
                // No tile under the piece, so it is marked invalid without the warning text.
                InvalidAttempt(false);
            }
        }
        else if(m_intersecting) {
            // Dropped while overlapping another piece, so it is flagged invalid with the warning.
            InvalidAttempt();
        }
    }
    /// <summary>
    /// Tints red and clears m_valid only. m_set and PiecePlace registration stay as they were.
    /// </summary>
    protected void InvalidAttempt(bool showText_ = true) {
        m_renderer.color = Color.red;
        m_valid = false;
        if(showText_)
            FindObjectOfType<WarningText>().ShowText();
    }
}
