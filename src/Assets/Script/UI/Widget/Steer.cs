/*
 * Steering wheel with two modes. When enabled, a handle follows the tracked touch within a radius,
 * the change in its angle around the wheel's centre turns the wheel each frame, and the wheel
 * springs back to zero once released. When disabled, device tilt sets the angle directly. The
 * angle is held in mSteerZ within ±540 degrees, and GetValue reports it as -1 to 1.
 */
using UnityEngine;

namespace RENTALIO
{
    public class Steer : InputWidget
    {
        [SerializeField]
        private UISprite mSteerSprite;
        [SerializeField]
        private UISprite mCenter;
        private float mCenterAngle;
        private float mSteerZ;
        /// <summary>
        /// 540 degrees is one and a half turns each way.
        /// </summary>
        private readonly float mSteerZMax = 540.0f;
        private bool m_enable = true;

        public override void OnInit(Camera _camera)
        {
            base.OnInit(_camera);
            Helper.InitUIEventTrigger(this, mSteerSprite.gameObject, "OnMousePress", "OnMouseRelease");
            Helper.InitUIEventTrigger(this, mCenter.gameObject, "OnMousePress", "OnMouseRelease");
        }

        public override void OnMousePress()
        {
            if (m_enable)
            {
                base.OnMousePress();
                Vector3 mousePos = Vector3.zero;
                if (IsMousePress(out mousePos))
                {
                    mCenter.transform.position = mousePos;
                    mCenter.transform.localPosition = Helper.ClampLocalPosition(mCenter.transform.localPosition, 90.0f);
                }

                // The handle's angle is recorded at press, so the first drag frame turns the wheel
                // by the movement since the press rather than by the absolute angle.
                mCenterAngle = Helper.GetAngle(Vector3.right, mCenter.transform.position - transform.position);
            }
        }

        public override void OnUpdate()
        {
            if (m_enable)
            {
                Vector3 mousePos = Vector3.zero;
                if (IsMousePress(out mousePos))
                {
                    mCenter.transform.position = mousePos;
                    mCenter.transform.localPosition = Helper.ClampLocalPosition(mCenter.transform.localPosition, 90.0f);
                    float angle = Helper.GetAngle(Vector3.right, mCenter.transform.position - transform.position);
                    float value = angle - mCenterAngle;

                    // A jump of more than 300 degrees is taken as crossing the wrap-around point
                    // and replaced by the short way round: a change of -345 becomes 15, and +345
                    // becomes -15.
                    if (Mathf.Abs(value) > 300)
                    {
                        value = 360 - Mathf.Abs(value);
                        if (angle > mCenterAngle)
                        {
                            value *= -1;
                        }
                    }

                    SetSteerEulerZ(mSteerZ + value);
                    mCenterAngle = angle;
                }
                else
                {
                    Vector3 _localEulerAngles = mSteerSprite.transform.localEulerAngles;
                    // With no touch the wheel returns to 0 at 1000 degrees per second.
                    mSteerZ = Mathf.MoveTowards(mSteerZ, 0, Time.deltaTime * 1000);
                    mSteerSprite.transform.localEulerAngles = new Vector3(_localEulerAngles.x, _localEulerAngles.y, mSteerZ);
                }
                base.OnUpdate();
            }
            else
            {
                // Tilt mode clamps acceleration.x to ±0.8 and scales it to the full range with the
                // sign flipped, so 0.4 gives 0.5 and then -270 degrees; the int cast drops
                // fractions.
                float value = Mathf.Clamp(Input.acceleration.x, -0.8f, 0.8f) / 0.8f;
                value *= -mSteerZMax;
                SetSteerEulerZ((int)value);
            }
        }

        void SetSteerEulerZ(float r_value)
        {
            mSteerZ = Mathf.Clamp(r_value, -mSteerZMax, mSteerZMax);
            Vector3 _euler = mSteerSprite.transform.localEulerAngles;
            _euler.z = mSteerZ;
            mSteerSprite.transform.localEulerAngles = _euler;
        }

        public void SetEnable(bool r_enable)
        {
            if (m_enable != r_enable)
            {
                m_enable = r_enable;
                // Releasing drops any tracked finger, so switching modes mid-drag does not carry
                // the drag over.
                OnMouseRelease();
            }
        }

        public bool GetEnable()
        {
            return m_enable;
        }

        public override float GetValue()
        {
            // An angle of -270 gives 0.5, since the sign is flipped relative to the rotation.
            return -mSteerZ / mSteerZMax;
        }
    }
}
