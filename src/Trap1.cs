/*
 * Trap that fires its assigned prefab leftward at bulletSpeed, once at Start and then every
 * fireInterval seconds without end. The owner is set only when the spawned object carries a Bullet
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trap1 : MonoBehaviour
{
    [SerializeField] private GameObject bulletPrefab;
    [SerializeField] private float bulletSpeed = 10;
    [SerializeField] private float fireInterval = 2;

    void Start()
    {
        StartCoroutine(FireCoroutine());
    }

    // 协程：定时发射子弹
    IEnumerator FireCoroutine()
    {
        while (true)
        {
            Fire();
            yield return new WaitForSeconds(fireInterval);
        }
    }

    void Fire()
    {
        GameObject go = Instantiate(bulletPrefab, transform.position, Quaternion.identity);
        Bullet bullet = go.GetComponent<Bullet>();
        if (bullet != null)
        {
            bullet.owner = gameObject;
        }
        go.GetComponent<Rigidbody2D>().velocity = Vector2.left * bulletSpeed;


    }
}
