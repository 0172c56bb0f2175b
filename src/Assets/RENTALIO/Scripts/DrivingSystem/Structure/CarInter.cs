/*
 * Keeps a simulated engine speed figure and reports body speed. Car calls OnInit with its
 * Rigidbody, then OnUpdate every frame after SetInput, passing the ignition state and
 * mEmptyOilValue; GetEngineSpeed and GetCarSpeed read the results.
 */
using UnityEngine;

namespace RENTALIO
{
    public class CarInter
    {
        private float mCurrentEngineSpeed;
        private float mLastEngineSpeed;

        /// <summary>
        /// Base speed while the engine runs: 30 at ignition, falling toward 17 at 2 per second
        /// (about 6.5 s), and reset to 30 whenever the engine is off.
        /// </summary>
        private float mEngineSpeedOnFire = 30;

        private Rigidbody mBody;

        public void OnInit(Rigidbody body)
        {
            mCurrentEngineSpeed = 0;
            mEngineSpeedOnFire  = 30f;

            mBody               = body;
        }
        
        public void OnUpdate(Car _car, bool _currentFireUp, float _emptyOilValue)
        {
            UpdateEngineSpeed(_car, _currentFireUp, _emptyOilValue);
        }

        private void UpdateEngineSpeed(Car _car, bool _currentFireUp, float _emptyOilValue)
        {
            if (_currentFireUp)
            {
                // Neutral or clutch pressed past 0.9 lets the engine rev freely toward oil * 180 +
                // base at 50 per second; for example oil 0.5 with base 30 targets 120.
                if (_car.mJoystick.mGear == 0 || _car.mJoystick.mClutch > 0.9f)
                {
                    mCurrentEngineSpeed = Mathf.MoveTowards(mCurrentEngineSpeed, _car.mJoystick.mOil * 180 + mEngineSpeedOnFire, Time.deltaTime * 50f);
                }
                else
                {
                    // In gear the target is base + (gear + 1) * 15 * oil, with 3 in place of gear
                    // + 1 for reverse, plus emptyOilValue * 63; for example gear 2, oil 1, base 17
                    // and no excess target 62.
                    float backValue = 0;
                    if (_car.mJoystick.mGear > 0)
                    {
                        backValue = _car.mJoystick.mGear + 1;
                    }
                    else
                    {
                        backValue = 3;
                    }
                    float value = mEngineSpeedOnFire + backValue * 15f * _car.mJoystick.mOil;
                    float valueVirtual = _emptyOilValue * 2.1f * 30f;

                    // The rise or fall rate (15 or 5 per second) is chosen by comparing value,
                    // without valueVirtual, to the current speed.
                    if (value > mCurrentEngineSpeed)
                    {
                        mCurrentEngineSpeed = Mathf.MoveTowards(mCurrentEngineSpeed, value + valueVirtual, Time.deltaTime * 15f);
                    }
                    else
                    {
                        mCurrentEngineSpeed = Mathf.MoveTowards(mCurrentEngineSpeed, value + valueVirtual, Time.deltaTime * 5f);
                    }
                   
                }
                mEngineSpeedOnFire = Mathf.MoveTowards(mEngineSpeedOnFire, 17, Time.deltaTime * 2);
            }
            else
            {
                // Engine off: speed falls to 0 at 100 per second.
                mCurrentEngineSpeed = Mathf.MoveTowards(mCurrentEngineSpeed, 0, Time.deltaTime * 100);
                mEngineSpeedOnFire = 30;
            }
        }

        public float GetEngineSpeed()
        {
            return mCurrentEngineSpeed;
        }

        public float GetCarSpeed()
        {
            // Returns 0 until OnInit has supplied a Rigidbody, or once that body is destroyed.
            if (mBody)
            {
                return mBody.velocity.magnitude;
            }
            return 0;
        }
    }
}
