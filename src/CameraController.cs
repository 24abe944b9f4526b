/*
 * Copies a zoom value onto the attached orthographic Camera at start and every frame, holds a
 * frozen flag that pieces set and clear, and offers a static check for whether the mouse is over
 * UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraController : MonoBehaviour {
    //Camera
    private Camera m_camera;
    public float m_zoom = 15.2f;
    public bool m_frozen = false;

    void Start() {
        m_camera = gameObject.GetComponent<Camera>();
        m_camera.orthographicSize = m_zoom;
    }

    void Update() {
        m_camera.orthographicSize = m_zoom;
    }

    public static bool IsPointerOverUIObject() {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        // Needs more than one raycast hit, so a pointer over exactly one UI element reports false.
        return results.Count > 1;
    }
}
