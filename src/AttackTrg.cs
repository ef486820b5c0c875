/*
 * Relays trigger contacts from a child collider to shooting components on its parent object, and
 * picks the component by this object's own tag. On enter, it turns the parent's isShoot on. For
 * Transport or PC colliders, it also stores the other transform in a BulletFlower slot, taken from
 * the parent for Enemy and Hum and through battery.bullet_flower for Battery. On exit, it clears
 * the matching slot and turns isShoot off once both slots are empty. The PT tag instead drives
 * Friender.isShoot from Enemy colliders alone. The parent must exist and carry the component its
 * tag expects, or the lookup throws.
 */
using UnityEngine;

public class AttackTrg : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        // The tag checks are independent, but an object has one tag, so at most one branch runs
        // per contact.
        if (this.gameObject.tag.CompareTo("Enemy") == 0)    // 본인 콜라이더가 Enemy일떄만
        {
            // Any entering collider turns shooting on, whatever its tag; only the target slots
            // below filter by tag.
            gameObject.transform.parent.gameObject.GetComponent<_npc>().isShoot = true;     // 부모의 isShoot를 바꿔준다.

            if (other.tag.CompareTo("Transport") == 0)     // 상대편이 속력체이고
            {
                // Each slot holds one transform, so a second Transport arriving replaces the
                // first.
                gameObject.transform.parent.gameObject.GetComponent<BulletFlower>()._transport = other.gameObject.transform;
            }
            if (other.tag.CompareTo("PC") == 0)
            {
                gameObject.transform.parent.gameObject.GetComponent<BulletFlower>()._play = other.gameObject.transform;
            }
        }

        // Unlike the other branches, this one reacts only to Enemy colliders and records no
        // target.
        if (this.gameObject.tag.CompareTo("PT") == 0 && other.gameObject.tag == "Enemy")    // Player 타워 공격
        {
            gameObject.transform.parent.gameObject.GetComponent<Friender>().isShoot = true;
        }
        if (this.gameObject.tag.CompareTo("Battery") == 0)
        {
            // Targets here go to the BulletFlower held in battery's bullet_flower field, not one
            // fetched from the parent.
            gameObject.transform.parent.gameObject.GetComponent<battery>().isShoot = true;

            if (other.tag.CompareTo("Transport") == 0)     // 상대편이 속력체이고
            {
                gameObject.transform.parent.gameObject.GetComponent<battery>().bullet_flower._transport = other.gameObject.transform;
            }
            if (other.tag.CompareTo("PC") == 0)
            {
                gameObject.transform.parent.gameObject.GetComponent<battery>().bullet_flower._play = other.gameObject.transform;
            }
        }

        // Same steps as the Enemy branch, for an object tagged Hum.
        if (this.gameObject.tag.CompareTo("Hum") == 0)
        {
            gameObject.transform.parent.gameObject.GetComponent<_npc>().isShoot = true;
            if (other.tag.CompareTo("Transport") == 0)     // 상대편이 속력체이고
            {
                gameObject.transform.parent.gameObject.GetComponent<BulletFlower>()._transport = other.gameObject.transform;
            }
            if (other.tag.CompareTo("PC") == 0)
            {
                gameObject.transform.parent.gameObject.GetComponent<BulletFlower>()._play = other.gameObject.transform;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (this.gameObject.tag.CompareTo("Enemy") == 0)    // 본인 콜라이더가 Enemy일떄만
        {
            if (other.tag.CompareTo("Transport") == 0)     // 상대편이 속력체이고
            {
                // Clearing goes by tag only, so any Transport leaving empties this slot, whichever
                // transform it held.
                gameObject.transform.parent.gameObject.GetComponent<BulletFlower>()._transport = null;
            }
            if (other.tag.CompareTo("PC") == 0)
            {
                gameObject.transform.parent.gameObject.GetComponent<BulletFlower>()._play = null;
            }

            // Read after the slots are cleared, so firing stops once no tracked target is left.
            if (gameObject.transform.parent.gameObject.GetComponent<BulletFlower>()._transport == null && gameObject.transform.parent.gameObject.GetComponent<BulletFlower>()._play == null)
            {
                gameObject.transform.parent.gameObject.GetComponent<_npc>().isShoot = false;     // 부모의 isShoot를 바꿔준다.
            }
        }

        if (this.gameObject.tag.CompareTo("PT") == 0 && other.gameObject.tag == "Enemy")    // Player 타워 공격
        {
            // The flag drops as soon as any Enemy collider leaves, with no check for others still
            // inside.
            gameObject.transform.parent.gameObject.GetComponent<Friender>().isShoot = false;
        }
        if (this.gameObject.tag.CompareTo("Battery") == 0)
        {
            if (other.tag.CompareTo("Transport") == 0)     // 상대편이 속력체이고
            {
                gameObject.transform.parent.gameObject.GetComponent<battery>().bullet_flower._transport = null;
            }
            if (other.tag.CompareTo("PC") == 0)
            {
                gameObject.transform.parent.gameObject.GetComponent<battery>().bullet_flower._play = null;
            }
            // As in the Enemy branch, firing stops once no tracked target is left.
            if (gameObject.transform.parent.gameObject.GetComponent<battery>().bullet_flower._transport == null && gameObject.transform.parent.gameObject.GetComponent<battery>().bullet_flower._play == null)
            {
                gameObject.transform.parent.gameObject.GetComponent<battery>().isShoot = false;
            }
        }

        if (this.gameObject.tag.CompareTo("Hum") == 0)
        {
            if (other.tag.CompareTo("Transport") == 0)     // 상대편이 속력체이고
            {
                gameObject.transform.parent.gameObject.GetComponent<BulletFlower>()._transport = null;
            }
            if (other.tag.CompareTo("PC") == 0)
            {
                gameObject.transform.parent.gameObject.GetComponent<BulletFlower>()._play = null;
            }
            // Example: a Transport and a PC are inside and the PC leaves; _play becomes null but
            // _transport stays set, so isShoot remains true.
            if (gameObject.transform.parent.gameObject.GetComponent<BulletFlower>()._transport == null && gameObject.transform.parent.gameObject.GetComponent<BulletFlower>()._play == null)
            {
                gameObject.transform.parent.gameObject.GetComponent<_npc>().isShoot = false;
            }
        }
    }
}
