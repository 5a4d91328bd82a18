/*
 * Fires a bullet on the E key in the direction PlayerAiming reports, or to the right if no
 * PlayerAiming is attached. The bullet is tagged with this object as owner and the player's attack
 * as damage, then given a velocity.
 */
using UnityEngine;

public class PlayerCombat : MonoBehaviour
{
    [SerializeField]
    private GameObject bulletPrefab; //子弹预制体

    [SerializeField]
    private float bulletSpeed = 10f;

    private PlayerAiming aiming;

    private void Awake()
    {
        aiming = GetComponent<PlayerAiming>();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E)) //按下E就发射
        {
            Vector2 dir = aiming != null ? aiming.GetAimDirection() : Vector2.right;

            //调用开火方法
            Fire(dir);
        }
    }
    private void Fire(Vector2 dir) //给方向变量，告诉子弹往哪里飞
    {
        // The bullet spawns at the player's position with no rotation. Only the Rigidbody2D
        // velocity sets its path.
        GameObject bullet = Instantiate(bulletPrefab, transform.position, Quaternion.identity);

        //指定子弹的发射者与伤害（玩家攻击力）
        bullet.GetComponent<Bullet>().owner = gameObject;
        // The attack is read at the moment of firing and stored as an int on the bullet.
        bullet.GetComponent<Bullet>().damage = GetComponent<PlayerHealth>().stats.GetAttack();

        //给刚体速度
        bullet.GetComponent<Rigidbody2D>().velocity = dir * bulletSpeed;
    }
}
