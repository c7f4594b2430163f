/*
 * Holds the inspector-ordered list of guns; GetGun returns null for indexes at or past the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootingGunManager : MonoBehaviour {

    [SerializeField]
    List<ShootingGunController> guns = new List<ShootingGunController>();

    public int gunCount
    {
        get
        {
            return guns.Count;
        }
    }

    public ShootingGunController GetGun(int index)
    {
        if (index < gunCount)
        {
            return guns[index];
        }
        return null;
    }
}
