using UnityEngine;

/// <summary>
/// Base of the end-of-run windows.
/// </summary>
public class CustomWindow : MonoBehaviour {
}
