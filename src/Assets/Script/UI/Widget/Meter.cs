using UnityEngine;

namespace RENTALIO
{
    public class Meter : MonoBehaviour
    {
        [SerializeField]
        protected UISprite mPoint;
        protected float mValue = 0.0f;
        [SerializeField]
        protected float mRotateSpeed = 1.0f;
        public virtual void OnInit()
        {
            mValue = 0.0f;
        }

        /// <summary>
        /// Turns the needle by the change since the last value times mRotateSpeed. Going from 0 to
        /// 50 at speed 1 turns it -50 degrees.
        /// </summary>
        public virtual void SetValue(float _value)
        {
            Vector3 localEulerAngles = mPoint.transform.localEulerAngles;
            localEulerAngles.x = localEulerAngles.y = 0.0f;
            localEulerAngles.z -= (_value - mValue) * mRotateSpeed;
            mPoint.transform.localEulerAngles = localEulerAngles;
            mValue = _value;
        }

    }
}
