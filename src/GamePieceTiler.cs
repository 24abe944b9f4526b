/*
 * Child trigger of a GamePiece that reports each collider it enters to PiecePlace while its parent
 * is the carried piece. A tile becomes the current tile, and anything else clears it.
 */
using UnityEngine;

public class GamePieceTiler : MonoBehaviour { 
    /// <summary>
    /// Static, so the first tiler to start looks up PiecePlace for every tiler.
    /// </summary>
    public static PiecePlace m_piecePlace;
    public GamePiece m_parent;

    void Start() {
        if(m_piecePlace == null) {
            m_piecePlace = FindObjectOfType<PiecePlace>();
        }
        m_parent = transform.parent.GetComponent<GamePiece>();
    }

    void OnTriggerEnter2D(Collider2D other_) {
        if(m_parent == m_piecePlace.m_currentPiece) {
            var tile = other_.gameObject.GetComponent<GameTile>();        
            if(tile != null) {
                m_piecePlace.SetCurrentTile(tile);
            }
            else {
                m_piecePlace.SetCurrentTile(null);
            }
        }
    }
}
