/*
 * Contract for hittable objects; the pickups here ignore damage.
 */
using UnityEngine;

public interface IHitable
{
    void Hit(int damage);
}
