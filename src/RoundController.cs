using UnityEngine;

/// <summary>
/// Looked up by every GamePiece; the pieces call none of its members.
/// </summary>
public class RoundController : MonoBehaviour {
}
