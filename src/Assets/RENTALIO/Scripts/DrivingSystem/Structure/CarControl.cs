/*
 * Moves the car body each OnUpdate. The signed forward speed is read back from the Rigidbody,
 * eased toward a target set by gear and throttle, and cut by brake and handbrake. It then becomes
 * a yaw change and is written back as velocity along the new heading. OnInit must run first to
 * fetch the Rigidbody.
 */
using UnityEngine;

namespace RENTALIO
{
    // 把 Car 给出的方向、动力、刹车、手刹和挡位输入变成车身的速度与朝向
    public class CarControl : MonoBehaviour
    {
        public float steerInput;
        public float motorInput;
        public float brakeInput;
        public float handbrakeInput;
        public int gearInput;

        [SerializeField]
        protected float mTopSpeed = 25f;
        [SerializeField]
        protected float mAcceleration = 3f;
        [SerializeField]
        protected float mRollingDeceleration = 0.5f;
        [SerializeField]
        protected float mBrakeDeceleration = 8f;
        [SerializeField]
        protected float mSteerAngleMax = 30f;
        [SerializeField]
        protected float mWheelBase = 2.6f;

        protected Rigidbody mBody;

        public void OnInit()
        {
            mBody = transform.GetComponent<Rigidbody>();
        }

        public void OnUpdate()
        {
            float speed = getMotorSlip();
            // A negative gear aims backward and a positive one forward; gear 0 aims at standstill,
            // which is then reached at the rolling rate.
            float targetSpeed = gearInput < 0 ? -motorInput * mTopSpeed : (gearInput > 0 ? motorInput * mTopSpeed : 0);
            if (Mathf.Abs(targetSpeed) > Mathf.Abs(speed))
                speed = Mathf.MoveTowards(speed, targetSpeed, mAcceleration * Time.deltaTime);
            else
                speed = Mathf.MoveTowards(speed, targetSpeed, mRollingDeceleration * Time.deltaTime);

            speed = Mathf.MoveTowards(speed, 0, brakeInput * mBrakeDeceleration * Time.deltaTime);
            speed = handbrakeInput >= 1 ? 0 : Mathf.MoveTowards(speed, 0, handbrakeInput * mBrakeDeceleration * Time.deltaTime);

            Vector3 euler = transform.eulerAngles;
            // The turn rate is speed / wheelbase × tan(steer angle): at 10 m/s, full steer (30°)
            // and a 2.6 wheelbase that is about 127° a second, or 4.2° in a 1/30 s frame.
            euler.y += speed / mWheelBase * Mathf.Tan(steerInput * mSteerAngleMax * Mathf.Deg2Rad) * Mathf.Rad2Deg * Time.deltaTime;
            transform.eulerAngles = euler;
            mBody.velocity = transform.forward * speed;
        }

        // 沿车头方向的带符号速度，倒车为负
        public float getMotorSlip()
        {
            return Vector3.Dot(mBody.velocity, transform.forward);
        }
    }
}
