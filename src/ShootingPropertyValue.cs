/*
 * Holds one serializable numeric property with icons and a localized name and description; only
 * value shows in the Inspector.
 */
using System;
using UnityEngine;
[Serializable]
public class ShootingPropertyValue
{
    [HideInInspector]
    public Sprite icon;
    [HideInInspector]
    public Sprite valueIcon;
    public float value;
    [HideInInspector]
    public Cyvotor_MultiLanguage name = new Cyvotor_MultiLanguage();
    [HideInInspector]
    public Cyvotor_MultiLanguage description = new Cyvotor_MultiLanguage();
}
