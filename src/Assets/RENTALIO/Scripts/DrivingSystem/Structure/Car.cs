/*
 * Turns a per-frame Joystick snapshot into driving inputs for CarControl, and keeps ignition and
 * engine shutdown state for the car. OnInit must run before OnUpdate because it fetches and
 * initialises the Rigidbody, CarControl and the child camera, centre and sound components. Each
 * OnUpdate runs in a fixed order: CarFireUp may switch the engine on, EngineShutDownControl may
 * switch it off or schedule that, then SetInput calls GetMotor and pushes the results into
 * CarControl. Camera, sound and CarInter update last. Several fields carry over between frames:
 * mCurrentFireUp, mCurrentClutch, mMotorForward, mVirtualMotorForward, mEmptyOilValue and the two
 * pending shutdown enumerators.
 */
using UnityEngine;
using System.Collections;
using System;

namespace RENTALIO
{
    public class Car : MonoBehaviour
    {
        protected CarControl mCarControl;
        /// <summary>
        /// Input record read by SetInput, GetMotor, CarFireUp and EngineShutDownControl, and by
        /// CarInter through the Car reference; Car itself never writes to it.
        /// </summary>
        public CarHelper.Joystick mJoystick = new CarHelper.Joystick();

        protected Rigidbody mBody;
        protected CarMainCamera mCarMainCamera;
        protected CarCoM mCarCenter;

        protected CarSoundControl mCarSoundControl;
        protected CameraFollow mCameraFollow = new CameraFollow();
        /// <summary>
        /// Brake amount sent to CarControl as brakeInput; it is also subtracted, halved, from motor
        /// input.
        /// </summary>
        protected float mReverseValue;
        protected float mForwardValue;
        /// <summary>
        /// Smoothed motor output that eases toward mVirtualMotorForward at the rise or fall rate
        /// below.
        /// </summary>
        protected float mMotorForward;
        /// <summary>
        /// Per-frame motor target, clamped to the current gear's top value; it also feeds
        /// GetHandBrakeValue.
        /// </summary>
        protected float mVirtualMotorForward;

        /// <summary>
        /// Scales the engaged-clutch term in CarHelper.GetOilValue and GetOilValue_Virtual.
        /// </summary>
        protected readonly float mClutchPower = 0.035f;
        /// <summary>
        /// A pedal clutch above this gives a clutch_point_cont of 0 in GetMotor.
        /// </summary>
        protected readonly float mFFContPoint = 0.4f;
        /// <summary>
        /// Rise rate of mMotorForward per second; climbing from 0 to a 0.55 target takes about 10
        /// s.
        /// </summary>
        protected readonly float mCarPowerMoveValue = 0.054999005f;
        /// <summary>
        /// Fall rate of mMotorForward per second when the target drops below it.
        /// </summary>
        protected readonly float mCarInertiaPower = 0.02f;
        protected readonly float mBrakePower = 0.1f;

        /// <summary>
        /// Seconds of idling in gear 4 or 5 before EngineShutDown runs.
        /// </summary>
        protected readonly float mIdlingTimeMax = 5f;
        /// <summary>
        /// Seconds with mPowerOn false before EngineShutDown runs.
        /// </summary>
        protected readonly float mPowerOffTimeMax = 0.2f;

        /// <summary>
        /// Excess of GetOilValue_Virtual over the clamped target; the next frame uses it to raise
        /// the gear cap, and CarInter uses it for engine speed.
        /// </summary>
        protected float mEmptyOilValue = 0;

        protected CarInter mCarInter = new CarInter();

        /// <summary>
        /// Non-null only while a shutdown is pending, which keeps the same delay from being
        /// scheduled twice.
        /// </summary>
        protected IEnumerator mIdlingIEnumerator = null;
        protected IEnumerator mPowerOffIEnumerator = null;

        /// <summary>
        /// 0, 0.5 or 1 from CarHelper.GetHandBrakeValue; GetMotor reads the previous frame's value
        /// because SetInput sets it after calling GetMotor.
        /// </summary>
        protected float mCurrentHandBrake = 0;
        /// <summary>
        /// Engaged-clutch term built in GetMotor; it can go negative for a single frame while
        /// braking or holding the handbrake.
        /// </summary>
        protected float mCurrentClutch = 0;
        protected bool mCurrentFireUp = false;

        #region Action

        public virtual void OnInit()
        {
            mCarControl = transform.GetComponent<CarControl>();
            mBody = transform.GetComponent<Rigidbody>();
            mCarMainCamera = transform.GetComponentInChildren<CarMainCamera>();
            mCarCenter = transform.GetComponentInChildren<CarCoM>();
            mCarSoundControl = transform.GetComponentInChildren<CarSoundControl>();
            // mCarCenter and mCarMainCamera are dereferenced here straight away, so both child
            // components must exist.
            mCameraFollow.OnInit(mCarCenter.transform, mCarMainCamera.transform);
            mCarSoundControl.OnInit();
            mCarControl.OnInit();

            // CarInter keeps the Rigidbody so GetCarSpeed can read its velocity.
            mCarInter.OnInit(mBody);
            // Adds the collision forwarder if it is missing, then hands it this car so its events
            // can pass the car on.
            CarColliderControl col = transform.GetComponent<CarColliderControl>();
            if (col == null)
            {
                col = gameObject.AddComponent<CarColliderControl>();
            }
            if (col)
            {
                col.OnInit(this);
            }
            
        }

        /// <summary>
        /// EngineShutDownControl runs before SetInput, so a stall or shutdown found this frame
        /// already zeroes motor input in the same frame.
        /// </summary>
        public virtual void OnUpdate()
        {
            CarFireUp();

            EngineShutDownControl();

            SetInput();
            mCarControl.OnUpdate();

            mCameraFollow.OnUpdate();
            mCarSoundControl.OnUpdate(mJoystick, mCarInter, mCurrentFireUp);
            mCarInter.OnUpdate(this, mCurrentFireUp,mEmptyOilValue);

        }

        /// <summary>
        /// Switches the engine off and cancels both pending shutdown delays.
        /// </summary>
        public virtual void Reset()
        {
            EngineShutDown();
        }

        public virtual void Destroy()
        {
            // Stops every coroutine and Invoke on this component, including any pending shutdown
            // delays.
            StopAllCoroutines();
            CancelInvoke();
        }

        #endregion

        #region RENTALIO_Scripts

        protected virtual void SetInput()
        {
            mReverseValue           = mJoystick.mBrake;
            // Treats brake values below 0.01 as no brake.
            if (mJoystick.mBrake < 0.01f)
            {
                // Cancel reverse
                mReverseValue       = 0;
            }

            // GetMotor must run before GetHandBrakeValue, because GetMotor sets the
            // mVirtualMotorForward that GetHandBrakeValue reads.
            mForwardValue           = GetMotor(mCurrentFireUp);
            mCurrentHandBrake       = CarHelper.GetHandBrakeValue(mVirtualMotorForward, mJoystick.mHandBrake, mJoystick.mGear, mJoystick.mClutch);

            // While braking or in neutral, motor input drops by half the brake, never below 0; for
            // example forward 0.3 with brake 0.4 gives max(0.3 - 0.2, 0) = 0.1.
            if (mJoystick.mBrake > 0.001f || mJoystick.mGear == 0)
            {
                mForwardValue = Mathf.Max(mForwardValue - 0.5f * mReverseValue, 0f);
            }
            
            mCarControl.steerInput      = mJoystick.mSteer;

            // Gear 0 is not forwarded, so CarControl keeps the last non-zero gear.
            if (mJoystick.mGear != 0)
            {
                mCarControl.gearInput       = mJoystick.mGear;
            }

            mCarControl.motorInput      = mForwardValue;
            mCarControl.brakeInput      = mReverseValue;
            mCarControl.handbrakeInput  = mCurrentHandBrake;
        }

        /// <summary>
        /// Only switches the engine on: a start request while it is off succeeds in neutral, or in
        /// gear with the clutch pedal at 0.9 or more.
        /// </summary>
        protected virtual void CarFireUp()
        {
           
            if (mJoystick.mFireUp && !mCurrentFireUp)
            {
                if (mJoystick.mGear == 0)
                {
                    mCurrentFireUp = true;
                }
                else if (mJoystick.mClutch >= 0.9f)
                {
                    mCurrentFireUp = true;
                }
            }
           
        }

        /// <summary>
        /// Returns the motor input for this frame and also updates mCurrentClutch,
        /// mVirtualMotorForward, mMotorForward and mEmptyOilValue.
        /// </summary>
        protected virtual float GetMotor(bool _fireUp)
        {
            if (_fireUp)
            {
                float clutch_point_cont = 0;

                // Lower pedal clutch gives a larger engagement target: clutch 0 gives (0.4 - 0) *
                // 3.5 = 1.4, clutch 0.2 gives 0.7, and anything above 0.4 gives 0.
                if (mJoystick.mClutch > mFFContPoint)
                {
                    clutch_point_cont = 0;
                }
                else
                {
                    clutch_point_cont = (mFFContPoint - mJoystick.mClutch) *3.5f;
                }
                
                // Above the target and moving, mCurrentClutch decays toward it at 0.1 per second;
                // otherwise it snaps to the target.
                if (mCurrentClutch >= clutch_point_cont)
                {
                    if (mBody.velocity.magnitude > 0.01f)
                    {
                        mCurrentClutch = Mathf.MoveTowards(mCurrentClutch, clutch_point_cont, Time.deltaTime * 0.1f);
                    }
                    else
                    {
                        mCurrentClutch = clutch_point_cont;
                    }
                }
                else
                {
                    mCurrentClutch = clutch_point_cont;
                }

                // These subtractions pull mCurrentClutch below the next frame's target, so the
                // next frame snaps it back, and the effect lasts only while the brake or handbrake
                // stays applied.
                if (mJoystick.mBrake > 0.01f)
                {
                    mCurrentClutch -= mJoystick.mBrake;
                }
                if (mJoystick.mHandBrake)
                {
                    mCurrentClutch-=1;
                }

               

                // For example, gear 3, oil 1, pedal clutch 0 and mCurrentClutch 1.4 give 1 * 2.2 *
                // 1 + 0.115 * 1.4 = 2.361, which is then clamped to the gear cap.
                float cont                      = CarHelper.GetOilValue(mCurrentClutch, mJoystick.mClutch, mJoystick.mOil, mClutchPower, mJoystick.mGear);

                
                // In gear, the cap is the gear top plus 0.2 * oil * the previous frame's
                // mEmptyOilValue; in neutral the top is 0, so the target is 0.
                if (mJoystick.mGear != 0)
                {
                    mVirtualMotorForward = Mathf.Clamp(cont, 0, CarHelper.GetGearTopMotor(mJoystick.mGear) + mEmptyOilValue * mJoystick.mOil * 0.2f);
                }
                else
                {
                    mVirtualMotorForward = Mathf.Clamp(cont, 0, CarHelper.GetGearTopMotor(mJoystick.mGear));
                }

                if (mVirtualMotorForward > mMotorForward)
                {
                    mMotorForward = Mathf.MoveTowards(mMotorForward, mVirtualMotorForward, mCarPowerMoveValue * Time.deltaTime);
                }
                else
                {
                    mMotorForward = Mathf.MoveTowards(mMotorForward, mVirtualMotorForward, mCarInertiaPower * Time.deltaTime);
                }

                // With the inputs of the example above, the virtual value is 1.75 + 0.135 * 1.4 =
                // 1.939, so mEmptyOilValue becomes 1.939 - 0.55 = 1.389.
                mEmptyOilValue = CarHelper.GetOilValue_Virtual(mCurrentClutch, mJoystick.mClutch, mJoystick.mOil, mClutchPower, mJoystick.mGear) - mVirtualMotorForward;

                // Handbrake applied: mMotorForward moves at 1 per second toward oil * 0.2 * (1 -
                // clutch) in any non-zero gear, and toward 0 in neutral.
                if (mCurrentHandBrake > 0)
                {
                    mMotorForward = Mathf.MoveTowards(mMotorForward, mJoystick.mOil * 0.2f * Mathf.Abs(Mathf.Clamp(mJoystick.mGear, -1, 1)) * (1- mJoystick.mClutch), Time.deltaTime);
                }
            }
            else
            {
                // With the engine off, all motor state resets to zero every frame.
                mVirtualMotorForward    = 0;
                mMotorForward           = 0;
                mEmptyOilValue          = 0;
                mCurrentClutch          = 0;

                if (mCurrentHandBrake > 0)
                {
                    mMotorForward = Mathf.MoveTowards(mMotorForward, 0, Time.deltaTime);
                }
            }

            // Brake above 0.1 pulls the output toward 0 at brake * 1 per second; for example brake
            // 0.5 gives 0.5 per second.
            if (mJoystick.mBrake > 0.1f)
            {
                mMotorForward = Mathf.MoveTowards(mMotorForward, 0, mBrakePower * mJoystick.mBrake * Time.deltaTime*10f);
            }

            // Full steer counts as 30 degrees, so steer ±1 scales the output by cos 30° ≈ 0.866.
            float steerAngle = Mathf.Abs(mJoystick.mSteer)*30f*3.14159f/180;
            return mMotorForward * Mathf.Cos(steerAngle);
        }

        /// <summary>
        /// Checks for a stall, then runs two cancellable delays: idling in gear 4 or 5, and power
        /// off.
        /// </summary>
        protected void EngineShutDownControl()
        {
            // idline
            var current_velocity = mBody.velocity.magnitude;
            var motorSlip = mCarControl.getMotorSlip();
            // CarHelper.GetIsFireUp can only keep the engine on or switch it off; it never starts
            // it.
            mCurrentFireUp = CarHelper.GetIsFireUp(mCurrentFireUp, current_velocity, mJoystick.mClutch, mJoystick.mGear,motorSlip);
            if (mCurrentFireUp)
            {
                bool idling = false;
                // Idling means gear 4 below speed 5, or gear 5 below speed 7, with oil under 0.01
                // and clutch under 0.3; any frame that does not meet this cancels the pending idle
                // shutdown.
                if (mJoystick.mGear == 4 && mJoystick.mOil < 0.01f && current_velocity < 5 && mJoystick.mClutch < 0.3f)
                {
                    idling = true;
                }
                else if (mJoystick.mGear == 5 && mJoystick.mOil <0.01f && current_velocity < 7 && mJoystick.mClutch < 0.3f)
                {
                    idling = true;
                }
                
                if (idling)
                {
                    if (mIdlingIEnumerator == null)
                    {
                        // idling
                        mIdlingIEnumerator = Helper.DelayToDo(this, mIdlingTimeMax, () =>
                        {
                            EngineShutDown();
                        });
                    }
                }
                else
                {
                    if (mIdlingIEnumerator != null)
                    {
                        StopCoroutine(mIdlingIEnumerator);
                        mIdlingIEnumerator = null;
                    }
                }
            }

            // power off
            if (mJoystick.mPowerOn == false)
            {
                if (mPowerOffIEnumerator == null)
                {
                    mPowerOffIEnumerator = Helper.DelayToDo(this, mPowerOffTimeMax, () =>
                    {
                        EngineShutDown();
                    });
                }
            }
            else
            {
                if (mPowerOffIEnumerator != null)
                {
                    StopCoroutine(mPowerOffIEnumerator);
                    mPowerOffIEnumerator = null;
                }
            }
        }

        /// <summary>
        /// Switches the engine off and nulls both enumerators, so later idling or power-off can
        /// schedule a fresh delay.
        /// </summary>
        public virtual void EngineShutDown()
        {
            mCurrentFireUp = false;

            if (mIdlingIEnumerator != null)
            {
                StopCoroutine(mIdlingIEnumerator);
                mIdlingIEnumerator = null;
            }

            if (mPowerOffIEnumerator != null)
            {
                StopCoroutine(mPowerOffIEnumerator);
                mPowerOffIEnumerator = null;
            }
        }

        #endregion

        #region Getter/Setter

        public CarInter GetCarInter()
        {
            return mCarInter;
        }

        public CameraFollow GetCameraFollow()
        {
            return mCameraFollow;
        }

        public CarSoundControl GetCarSoundControl()
        {
            return mCarSoundControl;
        }

        public Rigidbody GetRigidBody()
        {
            return mBody;
        }

        #endregion

        
    }
}
