using UnityEngine;

/// <summary>
/// One grid cell with its four raw values. While drained it scores m_drainedScore instead.
/// </summary>
public class GameTile : MonoBehaviour {
    public Coordinate m_coord;
    public int[] m_scores = new int[4];
    public bool m_drained = false;
    public int[] m_drainedScore;
    public ShippingLane m_lane;

    public Coordinate GetCoordinate() {
        return m_coord;
    }
    public int GetRawScore(MapMode mode_) {
        return m_scores[(int)mode_];
    }
    public int GetScore(MapMode mode_) {
        if(m_drained) {
            return m_drainedScore[(int)mode_];
        }
        return GetRawScore(mode_);
    }
}
