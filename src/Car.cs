using UnityEngine;

/// <summary>
/// A car on the road: what the sight aims at.
/// </summary>
public class Car : MonoBehaviour {
}
