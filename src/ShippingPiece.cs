using UnityEngine;
using System.Collections.Generic;
using SgLib;

/// <summary>
/// Blocking piece with no score of its own. Its effect is disabling the lanes under its 2x2
/// footprint.
/// </summary>
public class ShippingPiece : GamePiece {    
    public List<ShippingLane> m_lanes = new List<ShippingLane>();

    /// <summary>
    /// Reopens its lanes first, then revalidates every other placed shipping piece so lanes they
    /// still cover are blocked again.
    /// </summary>
    public override void Invalidate() {
        //turns on the lane that was touching the tile
        //and removes this object's references  
        foreach(ShippingLane lane in m_lanes) {
            lane.DrainParent(true);
        }
        m_lanes.Clear();
        base.Invalidate();
        //one lane has now been uncovered and needs to be compared
        //to blocked lanes
        var pieces = FindObjectsOfType<ShippingPiece>();
        foreach(var piece in pieces) {
            if(piece != this && piece.m_set) {
                piece.Validate();
            }
        }
    }
    /// <summary>
    /// Always zero, replacing the tile sums of the base class.
    /// </summary>
    public override void GetScore() {
        m_positiveScore = 0;
        m_negativeScore = 0;
    }
    
    public override void Validate() {
        m_lanes.Clear();
        // A negative coordinate means the piece was never placed on the grid, so there is nothing
        // to block.
        if(m_coord.x < 0 || m_coord.y < 0) {
            return;
        }
        //gets the lanes beneath the shipping port
        if(m_gridManager.m_tiles[m_coord.x, m_coord.y].m_lane != null) {
            m_lanes.Add(m_gridManager.m_tiles[m_coord.x, m_coord.y].m_lane);
        }
        if(m_gridManager.m_tiles[m_coord.x + 1, m_coord.y].m_lane != null) {
            m_lanes.Add(m_gridManager.m_tiles[m_coord.x + 1, m_coord.y].m_lane);
        }
        if(m_gridManager.m_tiles[m_coord.x, m_coord.y + 1].m_lane != null) {
            m_lanes.Add(m_gridManager.m_tiles[m_coord.x, m_coord.y + 1].m_lane);
        }
        if(m_gridManager.m_tiles[m_coord.x + 1, m_coord.y + 1].m_lane != null) {
            m_lanes.Add(m_gridManager.m_tiles[m_coord.x + 1, m_coord.y + 1].m_lane);
        }

        //if the port is touching 0 lanes, there is no reason for this port to exist
        if(m_lanes.Count == 0) {
            m_renderer.color = Color.red;
            return;
        }
        //turns off the lanes that the piece is touching
        foreach(ShippingLane lane in m_lanes) {
            // Blocking one tile blocks its whole parent lane.
            lane.DrainParent(false);
        }
        base.Validate();
    }
}
