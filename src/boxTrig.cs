/*
 * ApplyPlayDamage subtracts damage from life. Once life reaches zero or below, it spawns the
 * explosion prefab and two ObjectBuffer objects, id 12 and, at random, 28 or 29, then returns this
 * object to ObjectBuffer.
 */
using UnityEngine;

public class boxTrig : MonoBehaviour {
    public int life;
    public GameObject explosion;

    private void ApplyPlayDamage(int damage)
    {
        life-=damage;
        if (life <=0)
        {
            Instantiate(explosion, this.transform.position, Quaternion.identity);
            ObjectBuffer.InstantiateObject(12, this.transform.position, Quaternion.Euler(-90  , 0, 0));
            ObjectBuffer.InstantiateObject(Random.Range(28, 30), this.transform.position, Quaternion.Euler(-90, 0, 0));
            ObjectBuffer.DestroyBufferObject(this.gameObject);
        }
    }
}
