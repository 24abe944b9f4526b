/*
 * A lane segment that finds a bordering port in Awake and registers with it. On first touching a
 * tile it links to that tile and records the tile's port and mineral scores. DrainTile switches
 * the segment between open and blocked: it sets the tile's drained flag, shows the cross sprite
 * when blocked, and reports the change to the port. DrainParent passes the request to the
 * ShippingLaneParent so a whole run of segments changes together.
 */
using UnityEngine;
using UnityEngine.Serialization;
using SgLib;

public class ShippingLane : MonoBehaviour {
    public bool m_disabled = false;
    public ShippingLaneDirection m_direction;
    public GameTile m_tile;
    private Sprite m_originalSprite;
    public Sprite m_xSprite;
    public LayerMask m_portMask;
    private Port m_connectedPort;
    /// <summary>
    /// Only the first two slots are filled here. The same array object is handed to the tile as
    /// m_drainedScore.
    /// </summary>
    public int[] m_tileScores = new int[4];
    public enum ShippingLaneDirection {
        Horiz, Vert, T, TU, TR, C1, C2, C3, C4
    }

    public void Awake() {
        m_originalSprite = GetComponent<SpriteRenderer>().sprite;
        m_connectedPort = RaycastForPorts();
        if(m_connectedPort) {
            m_connectedPort.CountLane(this);
        }
    }

    public void DrainParent(bool result_) {
        transform.parent.GetComponent<ShippingLaneParent>().DrainChildren(result_);
    }

    public void DrainTile(bool result_) {
        // Open (true) means not disabled, and the tile's drained flag follows result_ directly.
        m_disabled = !result_;
        m_tile.m_drained = result_;
        if(!result_) GetComponent<SpriteRenderer>().sprite = m_xSprite;
        else GetComponent<SpriteRenderer>().sprite = m_originalSprite;
        if(m_connectedPort != null)
           m_connectedPort.DisableLanes(m_disabled);
    }
    void OnTriggerEnter2D(Collider2D other_) {
        var tile = other_.GetComponent<GameTile>();        
        if(tile != null) {
            tile.m_lane = this;
            m_tile = tile; 
            AssignTileScores();
            // Turns off the box collider after the first tile, so this trigger links the lane to
            // one tile only.
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    public void AssignTileScores() {
        m_tileScores[0] = m_tile.GetScore(MapMode.PortExpansion);
        m_tileScores[1] = m_tile.GetScore(MapMode.MineralExtraction);
        m_tile.m_drainedScore = m_tileScores;
        // Starts the lane open, which also restores the original sprite and informs the port.
        DrainTile(true);
    }
    public Port RaycastForPorts() {
        Ray[] rays = new Ray[]{new Ray(transform.position + Vector3.left/2, Vector3.left),
                               new Ray(transform.position - Vector3.left/2, Vector3.right),
                               new Ray(transform.position + Vector3.up/2, Vector3.up),
                               new Ray(transform.position - Vector3.up/2, Vector3.down)};
        
        foreach(Ray ray in rays) {
            // Four 0.5-unit rays, one from the middle of each side. The first hit wins.
            RaycastHit2D hit = Raycaster.SendRaycast(ray, 0.5f, m_portMask, Color.red);
            if(hit.collider != null) {

                return hit.collider.gameObject.GetComponent<Port>();              
            }
        }
        return null;
    }
}
