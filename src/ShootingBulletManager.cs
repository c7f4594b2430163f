/*
 * Holds the inspector-ordered list of bullet types; GetBullet returns null for indexes at or past
 * the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootingBulletManager : MonoBehaviour {

    [SerializeField]
    List<ShootingBullet> bullets = new List<ShootingBullet>();

    public int bulletsCount
    {
        get
        {
            return bullets.Count;
        }
    }

    public ShootingBullet GetBullet(int index)
    {
        if (index < bulletsCount)
        {
            return bullets[index];
        }
        return null;
    }
}
