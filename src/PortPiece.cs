/*
 * A port expansion piece that must join a port, directly or through a chain of other expansions.
 * Its positive score is scaled by the share of its port's lanes left open. On drop, UnsetPiece
 * adds PiecePlace.PortCheck to the base checks. Validate then casts eight short rays from the
 * piece's edges to find a bordering port and bordering Port-type pieces, registers the piece, and
 * links neighbours that are valid but neither set nor touching a port as dependencies, which it
 * validates in turn. m_dependencies and m_dependentOf form a two-way graph. Invalidate unlinks the
 * piece and invalidates any dependency left with no holder, so removal can cascade down a chain.
 */
using UnityEngine;
using System.Collections.Generic;
using SgLib;

public class PortPiece : GamePiece {
    public bool m_portTouching = false;
    public Ray[] m_rays;
    public LayerMask m_portMask;
    public LayerMask m_expansionMask;
    public List<PortPiece> m_expansions;
    public List<PortPiece> m_dependencies;
    public List<PortPiece> m_dependentOf;
    public List<Port> m_ports = new List<Port>();
    /// <summary>
    /// Multiplier in the range 0 to 1 applied to the positive score, where 1 means no reduction.
    /// </summary>
    public float m_pointReduction = 1;

    /// <summary>
    /// Clamps the factor, so 1.2 becomes 1 and -0.5 becomes 0.
    /// </summary>
    public void ReducePoints(float percentage_) {
        m_pointReduction = percentage_;
        if(m_pointReduction < 0f) {
            m_pointReduction = 0f;
        }
        else if(m_pointReduction > 1f) {
            m_pointReduction = 1f;
        }
    }

    public override void GetScore() {
        base.GetScore();
        if(m_set) {
            // Truncates toward zero, so a score of 7 with factor 0.75 gives (int)5.25 = 5.
            m_positiveScore = (int)(m_positiveScore * m_pointReduction);
        }
    }

    public void AddDependency(PortPiece piece_) {
        // The IndexOf check keeps the list free of duplicates.
        if(m_dependencies.IndexOf(piece_) == -1) {
            m_dependencies.Add(piece_);
        }
    }
    public void AddDependentOf(PortPiece piece_) {
        if(m_dependentOf.IndexOf(piece_) == -1) {
            m_dependentOf.Add(piece_);
        }
    }

    public override void Invalidate() {
        base.Invalidate();
        if(m_ports.Count > 0 ) {
            foreach(Port port in m_ports) {
                port.RemoveExpansion(this);
            }
        }
        m_piecePlace.RemoveExpansion(this);
        m_portTouching = false;

        // Removes this piece from each neighbour's list before clearing its own, so no neighbour
        // still points back at it.
        foreach(PortPiece expansion in m_expansions) {
            expansion.m_expansions.Remove(this);
        }
        m_expansions.Clear();
        foreach(Port port in m_ports) {
            port.RemoveExpansion(this);
            // Dependencies lose this port as well, since their link to it came through this piece.
            foreach(PortPiece dependent in m_dependencies) {
                port.RemoveExpansion(dependent);
                dependent.m_ports.Remove(port);
            }
        }

        foreach(PortPiece dependency in m_dependencies) {
            dependency.m_dependentOf.Remove(this);
            // A dependency still held by another piece survives. One with no holder left is
            // invalidated, which recurses through its own dependencies.
            if(dependency.m_dependentOf.Count == 0) {
                dependency.Invalidate();
            }
        }
        // Cleared only after both loops above have used these lists.
        m_ports.Clear();
        m_dependencies.Clear();

        foreach(PortPiece dependentOf in m_dependentOf) {
            dependentOf.m_dependencies.Remove(this);
        }
        m_dependentOf.Clear();
    }

    public override void Validate() {
        if(!m_intersecting) {
            // Refreshes m_portTouching and the neighbour list before the piece registers.
            RaycastForPorts();
            RaycastForExpansions();
            base.Validate();
            m_piecePlace.UpdateExpansions();
            
            foreach(PortPiece expansion in m_expansions) {
                // Only neighbours that passed the drop checks (m_valid) but are not yet set and
                // not touching a port become dependencies of this piece.
                if(!expansion.m_portTouching && expansion.m_valid && !expansion.m_set) {
                    AddDependency(expansion);
                    expansion.AddDependentOf(this);
                    foreach(Port port in m_ports) {
                        port.AddExpansion(expansion);
                    }
                }
            }
            foreach(PortPiece dependency in m_dependencies) {
                // Each dependency repeats this process from its own position, so a chain of
                // expansions hanging off one port is set in a single pass.
                dependency.Validate();
            }
        }
    }

    public override void UnsetPiece() {
        if(!m_follow && m_piecePlace.m_currentPiece == this && !m_intersecting) {
            m_cameraController.m_frozen = false;
            if(m_piecePlace.m_currentTile != null && m_getterCollider.IsTouching(m_piecePlace.m_currentTile.GetComponent<Collider2D>())) {
                var coord = m_piecePlace.m_currentTile.GetCoordinate();
                m_coord = coord;
                transform.position = new Vector3(m_piecePlace.m_currentTile.transform.position.x + GridManager.TileSize/2,
                                                 m_piecePlace.m_currentTile.transform.position.y - GridManager.TileSize/2,
                                                 0);
                if(!m_piecePlace.CanPlace(coord.x, coord.y)) {
                        InvalidAttempt();
                        return;
                }
                // Set before PortCheck so the piece counts as valid for the neighbour test in
                // Validate.
                m_valid = true;
                if(!m_piecePlace.PortCheck(this, coord.x, coord.y)) {
                    InvalidAttempt(); 
                    // A piece that fails PortCheck stays red but keeps m_valid true, so a later
                    // neighbour's Validate can adopt it as a dependency and set it then.
                    m_valid = true;
                    return;
                }
                Validate();
            }
            else {       
                InvalidAttempt(false);
            }
        }
        else if(m_intersecting) {
            InvalidAttempt();
        }
    }

    public Port RaycastForPorts() {
        m_rays = SetRays();
        
        foreach(Ray ray in m_rays) {
            // Each ray reaches 0.5 units, so only a port right beside an edge counts. The first
            // hit ends the search.
            RaycastHit2D hit = Raycaster.SendRaycast(ray, 0.5f, m_portMask, Color.red); 
            if(hit.collider != null) {
                m_portTouching = true;
                return hit.collider.gameObject.GetComponent<Port>();              
            }
        }
        return null;
    }

    public void RaycastForExpansions() {
        // A fresh list on every call, so neighbours found at an earlier position are dropped.
        m_expansions = new List<PortPiece>();
        m_rays = SetRays();
        
        foreach(Ray ray in m_rays) {
            RaycastHit2D hit = Raycaster.SendRaycast(ray, 0.5f, m_expansionMask, Color.clear);
            if(hit.collider != null && hit.collider.gameObject.GetComponent<PortPiece>() != null) { 
                var expansion = hit.collider.gameObject.GetComponent<PortPiece>();
                // Only Port-type neighbours are linked, and each only once even if several rays
                // hit it.
                if(expansion.m_pieceType == PieceType.Port && m_expansions.IndexOf(expansion) == -1) {
                    m_expansions.Add(expansion);
                }
            }
        }
    }

    Ray[] SetRays() {
        // Two rays per side. Each starts one unit out from the piece's position on that side,
        // shifted half a unit either way along the edge, and points outward.
        Ray[] rays = new Ray[]{new Ray(transform.position - Vector3.up/2 + Vector3.left, Vector3.left),
                               new Ray(transform.position + Vector3.up/2 + Vector3.left, Vector3.left),
                               new Ray(transform.position - Vector3.up/2 + Vector3.right, Vector3.right),
                               new Ray(transform.position + Vector3.up/2 + Vector3.right, Vector3.right),
                               new Ray(transform.position + Vector3.left/2 + Vector3.up, Vector3.up),
                               new Ray(transform.position - Vector3.left/2 + Vector3.up, Vector3.up),
                               new Ray(transform.position + Vector3.left/2 - Vector3.up, Vector3.down),
                               new Ray(transform.position - Vector3.left/2 - Vector3.up, Vector3.down)};
        return rays;
    }
}
