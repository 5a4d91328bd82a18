/*
 * Pulls monsters toward its center while they overlap its trigger. A monster that enters takes one
 * hit of damage and is added to a tracked list, and one that leaves is removed from it.
 * FixedUpdate steers each listed body toward the center. On destruction, any bodies still listed
 * are stopped. Destruction only schedules removal after duration seconds.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using UnityEngine;

public class BlackHoleBullet : BulletBase
{
    [Header("吸引参数")]
    private float pullSpeed = 0.5f;
    private float maxPullSpeed = 0.5f;
    private float duration = 5f;
    private readonly List<Rigidbody2D> _rigidbodies = new();
    private void FixedUpdate()
    {
        Vector2 centerPos = transform.position;
        // Walks backwards so RemoveAt on a destroyed body does not skip the following entry.
        for (int i = _rigidbodies.Count - 1; i >= 0; i--)
        {
            Rigidbody2D rb = _rigidbodies[i];
            // 检查引用是否仍然有效（防止 null 引用）
            if (rb == null)
            {
                _rigidbodies.RemoveAt(i);
                continue;
            }
            Vector2 dir = (centerPos - rb.position).normalized;
            // Example: with a 0.02 s fixed step, each step adds 0.01 toward the center; the clamp
            // caps the whole velocity, so a monster moving faster than 0.5 is cut to 0.5 while
            // inside.
            rb.velocity = Vector2.ClampMagnitude(
                rb.velocity + dir * pullSpeed * Time.deltaTime,
                maxPullSpeed
            );
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.TryGetComponent(out Monster monster))
        {
            Rigidbody2D rb = monster.GetComponent<Rigidbody2D>();
            if (!_rigidbodies.Contains(rb)) _rigidbodies.Add(rb);
            monster.TakeDamage(damage, owner);
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.TryGetComponent(out Monster monster))
        {
            Rigidbody2D rb = monster.GetComponent<Rigidbody2D>();
            _rigidbodies.Remove(rb);
        }
    }
    public void Destruction()
    {

        Destroy(gameObject, duration);

    }
    private void OnDestroy()
    {
        foreach (Rigidbody2D rb in _rigidbodies)
        {
            if (rb != null)
            {
                rb.velocity = Vector2.zero;//离开自动归零
            }
        }
    }
}
