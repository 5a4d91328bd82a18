using UnityEngine;

/// <summary>
/// Has no members, but still forces a Rigidbody2D. PlayerHealth toggles its enabled flag.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class PlayerMovement : MonoBehaviour
{

}
