/*
 * Stateless helpers for the car drive model, plus the Joystick input record. GetOilValue,
 * GetOilValue_Virtual and GetGearTopMotor turn oil, pedal clutch, engaged clutch and gear into a
 * motor target and its cap. GetHandBrakeValue picks the handbrake strength, and GetIsFireUp, using
 * GetEngineShutDownPoint, decides when a running engine stalls. Car calls these each frame from
 * GetMotor, SetInput and EngineShutDownControl, and every result depends only on the arguments.
 */
using UnityEngine;
using System;

namespace RENTALIO
{
    public class CarHelper
    {
        #region Action

        /// <summary>
        /// Mutable input record; the code handles gears -1 to 5 with 0 as neutral, and treats oil,
        /// clutch, brake and steer as fractions.
        /// </summary>
        public class Joystick
        {
            public float mSteer;
            public float mClutch;
            public float mOil;
            public float mBrake;
            public int mGear;
            public bool mHandBrake;
            public int mSpotLight;
            public int mTurnLight;
            public int mWiper;
            public bool mPowerOn;
            public bool mFireUp;
            public bool mSound;
            public bool mSeatbelt;
            public bool mCamera_Near;
            public bool mCamera_Far;
        }

        /// <summary>
        /// Copies all fifteen fields into the existing _current object, so anything holding that
        /// object sees the new values.
        /// </summary>
        public static void CopyJoystick(ref Joystick _current, Joystick _copy)
        {
            _current.mSteer = _copy.mSteer;
            _current.mClutch = _copy.mClutch;
            _current.mOil = _copy.mOil;
            _current.mBrake = _copy.mBrake;
            _current.mGear = _copy.mGear;
            _current.mHandBrake = _copy.mHandBrake;
            _current.mSpotLight = _copy.mSpotLight;
            _current.mTurnLight = _copy.mTurnLight;
            _current.mWiper = _copy.mWiper;
            _current.mPowerOn = _copy.mPowerOn;
            _current.mFireUp = _copy.mFireUp;
            _current.mSound = _copy.mSound;
            _current.mSeatbelt = _copy.mSeatbelt;
            _current.mCamera_Near = _copy.mCamera_Near;
            _current.mCamera_Far = _copy.mCamera_Far;
        }

        // Oil -> 0~1, Clutch 0~1
        public static float GetOilValue(float _clutchValue, float _clutch, float _oil, float _clutchPower, int _gear)
        {
            // Per gear, value = oil * (1 + gear * k) * (1 - clutch) + (clutchPower + c) *
            // clutchValue; a fully pressed clutch (1) removes the oil term, and gear 0 or an
            // unlisted gear returns 0.
            float value = 0;

            switch (_gear)
            {
                case -1:
                    value = _oil * (1 + Mathf.Abs(_gear) * 0.1f) * (1 - _clutch) + (_clutchPower + 0.02f)*_clutchValue;
                    break;
                case 1:
                    value = _oil * (1 + Mathf.Abs(_gear) * 0.1f) * (1 - _clutch) + (_clutchPower*_clutchValue);
                    break;
                case 2:
                    // For example, oil 0.5, clutch 0, clutchValue 1.4 and clutchPower 0.035 give
                    // 0.5 * 1.5 + 0.065 * 1.4 = 0.841.
                    value = _oil * (1 + Mathf.Abs(_gear) * 0.25f) * (1 - _clutch) + (_clutchPower + 0.03f)*_clutchValue;
                    break;
                case 3:
                    value = _oil * (1 + Mathf.Abs(_gear) * 0.4f) * (1 - _clutch) + (_clutchPower + 0.08f)*_clutchValue;
                    break;
                case 4:
                    value = _oil * (1 + Mathf.Abs(_gear) * 0.6f) * (1 - _clutch) + (_clutchPower + 0.095f)*_clutchValue;
                    break;
                case 5:
                    value = _oil * (1 + Mathf.Abs(_gear) * 0.7f) * (1 - _clutch) + (_clutchPower + 0.095f)*_clutchValue;
                    break;
                default:
                    break;
            }

            return value;
        }

        // Oil -> 0~1, Clutch 0~1
        public static float GetOilValue_Virtual(float _clutchValue, float _clutch, float _oil, float _clutchPower, int _gear)
        {
            // Same shape as GetOilValue but with other factors, for example 1 + 4 * 0.2 = 1.8
            // instead of 3.4 in gear 4; Car subtracts the clamped target from it to get
            // mEmptyOilValue.
            float value = 0;

            switch (_gear)
            {
                case -1:
                    value = _oil * (1 + Mathf.Abs(_gear) * 0.1f) * (1 - _clutch) + (_clutchPower + 0.02f) * _clutchValue;
                    break;
                case 1:
                    value = _oil * (1 + Mathf.Abs(_gear) * 0.1f) * (1 - _clutch) + (_clutchPower * _clutchValue);
                    break;
                case 2:
                    value = _oil * (1 + Mathf.Abs(_gear) * 0.2f) * (1 - _clutch) + (_clutchPower + 0.05f) * _clutchValue;
                    break;
                case 3:
                    value = _oil * (1 + Mathf.Abs(_gear) * 0.25f) * (1 - _clutch) + (_clutchPower + 0.1f) * _clutchValue;
                    break;
                case 4:
                    value = _oil * (1 + Mathf.Abs(_gear) * 0.2f) * (1 - _clutch) + (_clutchPower + 0.2f) * _clutchValue;
                    break;
                case 5:
                    value = _oil * (1 + Mathf.Abs(_gear) * 0.2f) * (1 - _clutch) + (_clutchPower + 0.3f) * _clutchValue;
                    break;
                default:
                    break;
            }

            return value;
        }

        /// <summary>
        /// Cap for the motor target in each gear; neutral and unlisted gears give 0, which forces
        /// zero motor output.
        /// </summary>
        public static float GetGearTopMotor(int _gear)
        {
            float _topMotor = 0;

            switch (_gear)
            {
                case -1:
                    _topMotor = 0.32f;
                    break;
                case 1:
                    _topMotor = 0.2f;
                    break;
                case 2:
                    _topMotor = 0.35f;
                    break;
                case 3:
                    _topMotor = 0.55f;
                    break;
                case 4:
                    _topMotor = 0.75f;
                    break;
                case 5:
                    _topMotor = 0.98f;
                    break;
                default:
                    _topMotor = 0f;
                    break;
            }

            return _topMotor;
        }

        /// <summary>
        /// Near-zero target (below 0.002): a held handbrake gives 1, being in gear with clutch
        /// under 0.9 also gives 1, and otherwise 0. Above that, a held handbrake gives 0.5,
        /// otherwise 0.
        /// </summary>
        public static float GetHandBrakeValue(float _motorVirtual, bool _handBrake, int _gear, float _clutch)
        {
            if (_motorVirtual < 0.002f)
            {
                if (_handBrake)
                {
                    return 1f;
                }
                else
                {
                    if (_gear != 0 && _motorVirtual < 0.002f)
                    {
                        if (_clutch <0.9f)
                        {
                            return 1f;
                        }
                        else
                        {
                            return 0f;
                        }
                    }
                    else
                    {
                        return 0f;
                    }
                    
                }
            }
            else
            {
                if (_handBrake)
                {
                    return 0.5f;
                }

                return 0f;
            }     
        }

        /// <summary>
        /// Pedal clutch level below which GetIsFireUp checks for a stall; the starting 0.15 is
        /// overwritten in every case.
        /// </summary>
        private static float GetEngineShutDownPoint(int _gear)
        {
            float value = 0.15f;

            switch (_gear)
            {
                case -1:
                case 0:
                case 1:
                    value = 0.1f;
                    break;
                case 2:
                    value = 0.15f;
                    break;
                case 3:
                    value = 0.3f;
                    break;
                case 4:
                    value = 0.4f;
                    break;
                case 5:
                    value = 0.6f;
                    break;
                default:
                    value = 0.1f;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Returns false only when the engine is running and stalls; otherwise it returns
        /// _currentFireUp unchanged.
        /// </summary>
        public static bool GetIsFireUp(bool _currentFireUp, float _velocity, float _clutch, int _gear, float _motorSlip)
        {
            if (_currentFireUp)
            {
                // clutch
                if (_clutch < GetEngineShutDownPoint(_gear))
                {
                    if (_gear == 1 || _gear == -1)
                    {
                        if (_velocity < 0.08f)
                        {
                            return false;
                        }                       
                    }
                    else if (_gear == 2)
                    {
                        if (_velocity < 0.18f)
                        {
                            return false;
                        }
                    }
                    else if (_gear == 3)
                    {
                        if (_velocity < 0.5f)
                        {
                            return false;
                        }                        
                    }
                    else if (_gear == 4)
                    {
                        if (_velocity < 1.51f)
                        {
                            return false;
                        }
                    }
                    else if (_gear == 5)
                    {
                        if (_velocity < 1.81f)
                        {
                            return false;
                        }
                    }                    
                }

                //gear
                if (_gear > 0)
                {
                    if (_motorSlip < 0)
                    {
                        return false;
                    }                   
                }
                else if (_gear < 0)
                {
                    if (_motorSlip > 0)
                    {
                        return false;
                    }
                    
                }                  
            }
            return _currentFireUp;
        }

        #endregion
    }
}
