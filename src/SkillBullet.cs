using UnityEngine;

/// <summary>
/// The player's pooled bullet and special-attack missile. It flies toward target when one is set,
/// else straight on; a collider on the enemy layer (15) it touches takes the damage, and the bullet
/// goes back to the pool then, or when its time is up.
/// </summary>
public class SkillBullet : MonoBehaviour
{
    public Transform target;
    private const float speed = 80f;
    private const float lifeTime = 2f;
    private const int damage = 20;
    private const float radius = 1f;
    private float endTime;

    void OnEnable()
    {
        endTime = Time.time + lifeTime;
    }

    void OnDisable()
    {
        target = null;
    }

    void Update()
    {
        if (target != null && target.gameObject.activeInHierarchy)
        {
            transform.LookAt(target.position);
        }
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        Collider[] hits = Physics.OverlapSphere(transform.position, radius, 1 << 15);
        if (hits.Length > 0)
        {
            hits[0].gameObject.SendMessage("ApplyPlayDamage", damage, SendMessageOptions.DontRequireReceiver);
            ObjectBuffer.DestroyBufferObject(gameObject);
        }
        else if (Time.time > endTime)
        {
            ObjectBuffer.DestroyBufferObject(gameObject);
        }
    }
}
