using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the placed pieces that score, the piece being carried and the tile under it, and the links
/// between ports and placed harbour pieces.
/// </summary>
public class PiecePlace : MonoBehaviour {
    public List<GamePiece> m_pieces = new List<GamePiece>();
    public GamePiece m_currentPiece;
    public GameTile m_currentTile;

    /// <summary>
    /// A drop ends the carry, placed or refused, so another piece can then be picked up.
    /// </summary>
    void Update() {
        if(m_currentPiece != null && !m_currentPiece.m_follow) {
            m_currentPiece = null;
        }
    }

    public void SetCurrentTile(GameTile tile_) {
        m_currentTile = tile_;
    }

    /// <summary>
    /// A piece validated again is listed once.
    /// </summary>
    public void AddPiece(GamePiece piece_) {
        if(m_pieces.IndexOf(piece_) == -1) {
            m_pieces.Add(piece_);
        }
    }
    public void RemovePiece(GamePiece piece_) {
        m_pieces.Remove(piece_);
    }

    /// <summary>
    /// The 2x2 block from (x_, y_) lies in the grid and on no cell that a Port occupies.
    /// </summary>
    public bool CanPlace(int x_, int y_) {
        if(x_ < 0 || y_ < 0 || x_ + 1 >= Globals.GridSize || y_ + 1 >= Globals.GridSize) {
            return false;
        }
        foreach(Port port in FindObjectsOfType<Port>()) {
            foreach(Coordinate cell in port.m_occupiedCells) {
                if(cell.x >= x_ && cell.x <= x_ + 1 && cell.y >= y_ && cell.y <= y_ + 1) {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// A harbour piece may stand touching a port, or touching a placed harbour piece that reaches one.
    /// </summary>
    public bool PortCheck(PortPiece piece_, int x_, int y_) {
        if(piece_.RaycastForPorts() != null) {
            return true;
        }
        piece_.RaycastForExpansions();
        foreach(PortPiece expansion in piece_.m_expansions) {
            if(expansion.m_set && expansion.m_ports.Count > 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Relinks the placed harbour pieces. A piece touching a port takes that port; each other piece
    /// depends on its neighbours that reached a port one step before it and takes their ports. Each
    /// port then lists its pieces once and hands them its open-lane fraction. The lists are replaced,
    /// not changed, since callers may be walking the old ones.
    /// </summary>
    public void UpdateExpansions() {
        List<PortPiece> reached = new List<PortPiece>();
        List<PortPiece> waiting = new List<PortPiece>();
        foreach(GamePiece piece in m_pieces) {
            PortPiece portPiece = piece as PortPiece;
            if(portPiece == null) {
                continue;
            }
            portPiece.m_ports = new List<Port>();
            portPiece.m_dependencies = new List<PortPiece>();
            portPiece.m_dependentOf = new List<PortPiece>();
            Port port = portPiece.RaycastForPorts();
            if(port != null) {
                portPiece.m_ports.Add(port);
                reached.Add(portPiece);
            }
            else {
                waiting.Add(portPiece);
            }
        }
        while(reached.Count > 0) {
            List<PortPiece> next = new List<PortPiece>();
            foreach(PortPiece piece in waiting) {
                piece.RaycastForExpansions();
                foreach(PortPiece neighbour in piece.m_expansions) {
                    if(reached.IndexOf(neighbour) != -1) {
                        neighbour.AddDependency(piece);
                        piece.AddDependentOf(neighbour);
                        foreach(Port port in neighbour.m_ports) {
                            if(piece.m_ports.IndexOf(port) == -1) {
                                piece.m_ports.Add(port);
                            }
                        }
                    }
                }
                if(piece.m_dependentOf.Count > 0) {
                    next.Add(piece);
                }
            }
            waiting.RemoveAll(piece => next.IndexOf(piece) != -1);
            reached = next;
        }
        foreach(Port port in FindObjectsOfType<Port>()) {
            port.m_expansions = new List<PortPiece>();
            foreach(GamePiece piece in m_pieces) {
                PortPiece portPiece = piece as PortPiece;
                if(portPiece != null && portPiece.m_ports.IndexOf(port) != -1) {
                    port.m_expansions.Add(portPiece);
                }
            }
            port.ReduceExpansions();
        }
    }

    /// <summary>
    /// Takes a lifted harbour piece off every port.
    /// </summary>
    public void RemoveExpansion(PortPiece piece_) {
        foreach(Port port in FindObjectsOfType<Port>()) {
            port.RemoveExpansion(piece_);
        }
    }
}
