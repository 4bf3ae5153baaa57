using UnityEngine;

/// <summary>
/// Base of the scenes' touch controllers (loading page, main page).
/// </summary>
public class TouchController : MonoBehaviour {
}
