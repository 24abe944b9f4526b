/*
 * Groups lane segments so they open or close together. DrainChildren shows or hides the turn-off
 * objects, then applies the state to its own lanes and to the direct lanes of each sub-group.
 */
using UnityEngine;

public class ShippingLaneParent : MonoBehaviour {
    public ShippingLane[] m_lanes;
    public ShippingLaneParent[] m_subLanes;
    public GameObject[] m_turnOffs;

    void Start() {
        m_lanes = GetComponentsInChildren<ShippingLane>();
    }
    public void DrainChildren(bool result_) {
        foreach(GameObject turnoff in m_turnOffs) {
            turnoff.SetActive(result_);
        }
        foreach(ShippingLane shippingLane in m_lanes) {
            shippingLane.DrainTile(result_);
        }
        foreach(ShippingLaneParent subLane in m_subLanes) {
            // A sub-group's own turn-offs and nested groups are not touched here.
            foreach(ShippingLane childLane in subLane.m_lanes) {
                childLane.DrainTile(result_);
            }
        }
    }
}
