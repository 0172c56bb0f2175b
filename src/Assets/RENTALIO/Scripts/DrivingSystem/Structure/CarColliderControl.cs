/*
 * Forwards every collision and trigger event on the car's object to a GCollider component on the
 * other object, passing along the Car registered through OnInit. Objects without a GCollider are
 * ignored. Car.OnInit calls OnInit, and any event that arrives before that passes a null car.
 */
using UnityEngine;

namespace RENTALIO
{
    public class CarColliderControl : MonoBehaviour
    {
        private Car m_car;

        public void OnInit(Car r_car)
        {
            m_car = r_car;
        }

        /// <summary>
        /// Collision events read the component from col.gameObject, while trigger events read it
        /// from the Collider itself.
        /// </summary>
        void OnCollisionEnter(Collision col)
        {
            GCollider gcol = col.gameObject.GetComponent<GCollider>();
            if (gcol)
            {
                gcol.CollisionEnter(m_car);
            }
        }

        void OnCollisionStay(Collision col)
        {
            GCollider gcol = col.gameObject.GetComponent<GCollider>();
            if (gcol)
            {
                gcol.CollisionStay(m_car);
            }
        }

        void OnCollisionExit(Collision col)
        {
            GCollider gcol = col.gameObject.GetComponent<GCollider>();
            if (gcol)
            {
                gcol.CollisionExit(m_car);
            }
        }

        void OnTriggerEnter(Collider col)
        {
            GCollider gcol = col.GetComponent<GCollider>();
            if (gcol)
            {
                gcol.TriggerEnter(m_car);
            }
        }

        void OnTriggerStay(Collider col)
        {
            GCollider gcol = col.GetComponent<GCollider>();
            if (gcol)
            {
                gcol.TriggerStay(m_car);
            }
        }

        void OnTriggerExit(Collider col)
        {
            GCollider gcol = col.GetComponent<GCollider>();
            if (gcol)
            {
                gcol.TriggerExit(m_car);
            }
        }
    }
}
