/*
 * Holds the inspector-ordered list of sniper scopes; GetSniperMirror returns null for indexes at
 * or past the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootingSniperMirrorManager : MonoBehaviour {

    [SerializeField]
    List<ShootingSniperMirror> sniperMirrors = new List<ShootingSniperMirror>();

    public int sniperMirrorCount
    {
        get
        {
            return sniperMirrors.Count;
        }
    }

    public ShootingSniperMirror GetSniperMirror(int index)
    {
        if (index < sniperMirrorCount)
        {
            return sniperMirrors[index];
        }
        return null;
    }


}
