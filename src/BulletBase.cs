/*
 * Holds a projectile's shooter and damage, which skills set after spawning it.
 */
using UnityEngine;

public class BulletBase : MonoBehaviour
{
    public GameObject owner;
    public int damage;
}
