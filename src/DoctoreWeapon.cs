/*
 * Fires a volley of bullets, one per spawn point in the array picked by attack type. Each bullet
 * is rotated for facing, pushed along its right axis, and given this weapon's damage and itself as
 * owner.
 */
using UnityEngine;

public class DoctoreWeapon : Ranged
{
    public Transform[] Attack1;
    public Transform[] Attack2;
    public Transform[] Attack3;

    public void DoctoreAttack(int _type, DIRECTION _dir)
    {
        Transform[] spawnPoints = null;

        // Any _type other than 0-2 leaves spawnPoints null.
        switch(_type)
        {
            case 0:

                spawnPoints = this.Attack1;
            
                break;

            case 1:
                
                spawnPoints = this.Attack2;

                break;

            case 2:

                spawnPoints = this.Attack3;

                break;
        }

        for(int i = 0; i < spawnPoints.Length; i++)
        {
            this.SpawnBullet(spawnPoints[i], _dir);
        }
    }

    private void SpawnBullet(Transform _point, DIRECTION _dir)
    {
        //instantiate the bullet
        Quaternion newRot;

        if(_dir == DIRECTION.left)
        {
            // Facing left mirrors the point's z angle: a point at 30 degrees fires at 150, so the
            // bullet's right axis points back to the left.
            newRot = Quaternion.Euler(_point.localEulerAngles.x, _point.localEulerAngles.y, 180 - _point.localEulerAngles.z);
        }
        else
        {
            newRot = Quaternion.Euler(_point.localEulerAngles.x, _point.localEulerAngles.y, _point.localEulerAngles.z);
        }

        GameObject bullet = Instantiate(this.projectile, _point.position, newRot) as GameObject;

        //fake the forward, because we are using local rotation coordinat system.
        Vector2 force = new Vector2(bullet.transform.right.x, bullet.transform.right.y);
        
        // The right axis is scaled by bulletSpeed and applied as a single push.
        bullet.GetComponent<Rigidbody2D>().AddForce(force * this.bulletSpeed);

        //get the projectile
        Projectile projectileScript = bullet.GetComponent<Projectile>();
        // Projectile deals bulletDamage on a hit, so this is what the target loses.
        projectileScript.SetWeaponBaseDamage(this.GetDamage());
        projectileScript.parentWeapon = this;

    } //SpawnBullet()

} //class
