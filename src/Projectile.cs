/*
 * Holds which kind a collected projectile is, chosen once at construction.
 */
using UnityEngine;

public class Projectile 
{


    public enum ProjectileType
    {
        DILDO,
        BANANA,
    }

    public ProjectileType pType;
   
    public Projectile(ProjectileType _pType)
    {

        pType = _pType;
    }

}
