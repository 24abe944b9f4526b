/*
 * Tracks the shipping lanes that found this port and the expansion pieces attached to it, and
 * scales each expansion's points by the share of lanes still open. Lanes register through
 * CountLane. PortPiece adds and removes expansions. Every change ends in ReduceExpansions, which
 * recounts the lanes from m_connections.
 */
using UnityEngine;
using System.Collections.Generic;
using SgLib;

public class Port : MonoBehaviour {
    public List<PortPiece> m_expansions = new List<PortPiece>();
    public List<ShippingLane> m_connections = new List<ShippingLane>();
    public Coordinate[] m_occupiedCells;

    public int m_lanes;
    public int m_disabledLanes;

    public void DisableLanes(bool reduce_) {
        if(reduce_) {
            m_disabledLanes ++;
            if(m_disabledLanes > m_lanes) {
                m_disabledLanes = m_lanes;
            }
        }
        else {
            m_disabledLanes --;
            if(m_disabledLanes < 0) {
                m_disabledLanes = 0;
            }
        }
        ReduceExpansions();
    }

    /// <summary>
    /// Adding the same piece twice stores it twice, and both entries get the same factor.
    /// </summary>
    public void AddExpansion(PortPiece piece_) {
        m_expansions.Add(piece_);
        ReduceExpansions();
    }
    public void RemoveExpansion(PortPiece piece_) {
        // Removes one occurrence and does nothing if the piece is absent.
        m_expansions.Remove(piece_);
        ReduceExpansions();
    }

    /// <summary>
    /// Recounts both totals from m_connections, then gives each expansion the open fraction. With 4
    /// lanes and 1 disabled, each expansion gets 0.75; a port with no lanes keeps full points.
    /// </summary>
    public void ReduceExpansions() {
        m_lanes = m_connections.Count;            
        m_disabledLanes = 0;

        foreach(ShippingLane lane in m_connections) {
            if(lane.m_disabled)
                m_disabledLanes ++;
        }
        
        foreach(PortPiece expansion in m_expansions) {
            expansion.ReducePoints(m_lanes == 0 ? 1 : 1 - (float)m_disabledLanes / m_lanes);
        }
    }
    public void CountLane(ShippingLane lane_) {
        // ReduceExpansions later resets this count to m_connections.Count.
        m_lanes++;
        m_connections.Add(lane_);
    }
}
