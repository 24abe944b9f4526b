using UnityEngine;

public static class Raycaster {
    /// <summary>
    /// Casts the ray on the 2D physics; the colour is only for the debug line.
    /// </summary>
    public static RaycastHit2D SendRaycast(Ray ray_, float distance_, LayerMask mask_, Color colour_) {
        Debug.DrawRay(ray_.origin, ray_.direction * distance_, colour_);
        return Physics2D.Raycast(ray_.origin, ray_.direction, distance_, mask_);
    }
}
