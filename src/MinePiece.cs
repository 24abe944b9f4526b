/*
 * A GamePiece whose Validate and Invalidate overrides only call the base behaviour.
 */
using UnityEngine;
using SgLib;
using UnityEngine.UI;

public class MinePiece : GamePiece {
    public bool m_portTouching = false;
    public float m_distance = 0;
    public override void Validate() {
        base.Validate();       
    }
    public override void Invalidate() {
        base.Invalidate();
    }    
}
