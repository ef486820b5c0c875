using UnityEngine;

/// <summary>
/// The gun of an enemy, a turret or an ally (Friender). While enabled and while the game runs it fires
/// once a second: an ally's at its shootTarget, an enemy's at the player (_play), or else at the escort
/// truck (_transport); the hit lands at once. The player's special attack silences it through
/// NPCManager.destroyNPCBullet.
/// </summary>
public class BulletFlower : MonoBehaviour
{
    public Transform _transport;
    public Transform _play;
    private const float interval = 1f;
    private const int damage = 10;
    private float nextShot;
    private Friender ally;

    void Awake()
    {
        for (Transform t = transform; t != null && ally == null; t = t.parent) ally = t.GetComponent<Friender>();
    }

    void OnEnable()
    {
        nextShot = Time.time + interval;
    }

    void Update()
    {
        if (UIManager.gameState != UIManager.GameState.run || NPCManager.destroyNPCBullet || Time.time < nextShot)
            return;
        nextShot = Time.time + interval;
        if (ally != null)
        {
            if (ally.shootTarget != null)
                ally.shootTarget.gameObject.SendMessage("ApplyPlayDamage", damage, SendMessageOptions.DontRequireReceiver);
        }
        else if (_play != null)
        {
            PlayerManager.ApplyNPCDamage(damage);
        }
        else if (_transport != null)
        {
            _transport.gameObject.SendMessage("ApplyPlayDamage", damage, SendMessageOptions.DontRequireReceiver);
        }
    }
}
