/*
 * Base component for the game's objects, holding a dead flag, hit points, a cached transform and
 * virtual hooks for update, damage, death and release.
 */
using UnityEngine;

namespace Game
{
    public class LivingObj : MonoBehaviour
    {
        public bool isDead
        {
            get
            {
                return m_bDead;
            }
        }

        private void Awake()
        {
            m_Trans = base.transform;
        }

        [SerializeField]
        protected bool m_bDead = false;
        [SerializeField]
        protected float m_nHP = 1f;

        [SerializeField]
        protected Transform m_Trans = null;

        public virtual void UpdateMonster(float fDeltaTime)
        {
        }

        /// <summary>
        /// Both BeAttack overloads do nothing here and report 0 damage until a subclass overrides
        /// them.
        /// </summary>
        public virtual float BeAttack(float nDamage, Vector3 hitPoint)
        {
            return 0;
        }

        public virtual float BeAttack(float nDamage)
        {
            return 0f;
        }

        protected virtual void onDead()
        {
            m_bDead = true;
        }

        /// <summary>
        /// Destroys the whole GameObject, not just this component.
        /// </summary>
        public virtual void onRelease()
        {
            Destroy(gameObject);
        }
    }
}
