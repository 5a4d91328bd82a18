using UnityEngine;

/// <summary>
/// Moves the player by the WASD axes at the move speed of PlayerHealth's stats. PlayerHealth toggles
/// its enabled flag; turned off, the player stops.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class PlayerMovement : MonoBehaviour
{
    private Rigidbody2D rb;
    private PlayerHealth health;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        health = GetComponent<PlayerHealth>();
    }

    private void Update()
    {
        Vector2 input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")).normalized;
        rb.velocity = input * health.stats.GetMoveSpeed();
        //朝向：向右为-1，向左为1（技能按此判断方向）
        if (input.x != 0)
        {
            Vector3 s = transform.localScale;
            s.x = input.x > 0 ? -1 : 1;
            transform.localScale = s;
        }
    }

    private void OnDisable()
    {
        //禁用时停下
        rb.velocity = Vector2.zero;
    }
}
