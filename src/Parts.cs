/*
 * Holds plain data for the weapon parts: the base's anchors and firing settings, the handle's
 * follow speed and the barrel's projectile.
 */
using UnityEngine;

namespace Parts
{
    public class Base : MonoBehaviour
    {
        public Vector2 handleAnchor, barrelAnchor;
        public ShootType ShootType;
    }

    public class Barrel : MonoBehaviour
    {
        public GameObject projectilePrefab;
    }

    public class Handle : MonoBehaviour
    {
        public float followSpeed;
    }
}
