/*
 * Drives the in-game driving controls. OnInit hands the UI camera to the steering wheel, the three
 * pedal sliders, the gear lever and the two buttons. Each OnUpdate advances those widgets, copies
 * their current values into the joystick of the car given by SetCar, and feeds the car's engine
 * and speed readings back into the two meters. Until SetCar is called the widgets still move but
 * nothing is sent to a car. Button handlers open the pause screen, cycle camera follow modes,
 * toggle blinking turn lights and switch between touch and tilt steering, and ShowPrompt shows a
 * message that hides itself after a delay.
 */
using UnityEngine;
using System.Collections;

namespace RENTALIO
{
    public class GameUI : UI
    {
        [SerializeField]
        private Steer mSteer;
        [SerializeField]
        private InputValue[] mInputValues = new InputValue[(int)InputValueType.MAX];
        [SerializeField]
        private Gear mGear;
        [SerializeField]
        private InputButton mSpeaderHornButton;
        [SerializeField]
        private InputButton mFireButton;
        [SerializeField]
        private Meter mMeterSpeed;
        [SerializeField]
        private Meter mMeterEngine;
        /// <summary>
        /// The running blink coroutine for a turn light, or null when no light is blinking; the two
        /// turn handlers check it to choose between stopping a blink and starting one.
        /// </summary>
        private IEnumerator mTurnLightShining = null;
        private UISprite mCurrentShiningTurnLight;
        private Car mCar;
        private CarCameraFollowType mCarCameraFollowType;
        /// <summary>
        /// Which pause screen OnReturn creates; SetPauseUIFullPath replaces this default.
        /// </summary>
        private UIType mPauseUIType = UIType.PauseUIKm2;
        [SerializeField]
        private UILabel m_labelPrompt;
        /// <summary>
        /// The pending hide of the prompt label, kept so a newer prompt can stop it before
        /// scheduling its own.
        /// </summary>
        private IEnumerator m_ienumPrompt;
        /// <summary>
        /// The values double as indices into mInputValues, and MAX is the array length.
        /// </summary>
        enum InputValueType
        {
            Cluth = 0,
            Brake,
            Oil,
            MAX = 3
        }
        public override void OnInit(Camera _camera)
        {
            mSteer.OnInit(_camera);
            for (int i = 0; i < mInputValues.Length; i++)
                mInputValues[i].OnInit(_camera);
            mGear.OnInit(_camera);
            mSpeaderHornButton.OnInit(_camera);
            mFireButton.OnInit(_camera);
            mMeterEngine.OnInit();
            mMeterSpeed.OnInit();

            // The prompt starts hidden and only ShowPrompt reveals it.
            if (m_labelPrompt != null)
                m_labelPrompt.gameObject.SetActive(false);

            base.OnInit(_camera);
        }

        public override void OnUpdate()
        {
            mSteer.OnUpdate();
            for (int i = 0; i < mInputValues.Length; i++)
                mInputValues[i].OnUpdate();
            mGear.OnUpdate();
            // Every frame the joystick is marked powered and overwritten with the widgets'
            // readings, so the car always sees the latest control state.
            if(mCar != null)
            {
                mCar.mJoystick.mPowerOn = true;
                mCar.mJoystick.mSteer = mSteer.GetValue();
                mCar.mJoystick.mGear = mGear.GetValue();
                mCar.mJoystick.mClutch = mInputValues[(int)InputValueType.Cluth].GetValue();
                mCar.mJoystick.mBrake = mInputValues[(int)InputValueType.Brake].GetValue();
                mCar.mJoystick.mOil = mInputValues[(int)InputValueType.Oil].GetValue();
                mCar.mJoystick.mFireUp = mFireButton.GetValue();
                mCar.mJoystick.mSound = mSpeaderHornButton.GetValue();
                mMeterEngine.SetValue(mCar.GetCarInter().GetEngineSpeed());
                // The car speed is multiplied by 3.6 before it reaches the meter, so a reading of
                // 10 turns the needle as for 36.
                mMeterSpeed.SetValue(mCar.GetCarInter().GetCarSpeed() * 3.6f);
            }

            // The horn sound follows the button state on every frame it is held or released.
            if (mCar != null)
                mCar.GetCarSoundControl().UpdatePlaySpeakerHorn(mSpeaderHornButton.GetValue());

            base.OnUpdate();
        }

        public void SetCar(Car car)
        {
            mCar = car;
        }

        public void SetPauseUIFullPath(UIType r_pauseUIType)
        {
            mPauseUIType = r_pauseUIType;
        }

        public void OnReturn()
        {
            PauseUI p = (PauseUI)UIControl.GetInstance().CreateUI(mPauseUIType);
            // Time is slowed to a thousandth rather than stopped, and the pause screen receives
            // the car and scene it needs.
            Time.timeScale = 0.001f;
            p.SetCar(mCar);
            p.SetScene(mScene);
        }

        public void OnChangeCamera()
        {
            // Steps to the next follow mode and wraps to normal once MAX is reached, so the mode
            // just before MAX goes back to normal; that mode's distance, height, damping values
            // and follow flag are then applied to the car's camera. A car must already be set with
            // SetCar.
            mCarCameraFollowType = mCarCameraFollowType + 1;
            if (mCarCameraFollowType >= CarCameraFollowType.MAX)
                mCarCameraFollowType = CarCameraFollowType.normal;
            CameraFollow cf = mCar.GetCameraFollow();
            CarCameraFollowValue ccfv = new CarCameraFollowValue();
            FollowValue fv = ccfv.GetValue(mCarCameraFollowType);
            cf.Reset(fv.mDistance, fv.mHeight, fv.mHeightDamping, fv.mRotationDamping);
            cf.SetIsFollow(fv.mIsFollowing);
        }

        public void OnTurnLeft(UISprite _left, UISprite _right)
        {
            // A second press while this side blinks stops it and leaves both sprites shown
            // steadily; a press while the right side blinks stops that and starts the left; a
            // press with nothing blinking starts the left.
            if (mTurnLightShining != null)
            {
                StopCoroutine(mTurnLightShining);
                mTurnLightShining = null;
                _left.enabled = true;
                _right.enabled = true;

                if (mCurrentShiningTurnLight != _left)
                {
                    mTurnLightShining = TurnLightShining(_left);
                    StartCoroutine(mTurnLightShining);
                }
            }
            else
            {
                mTurnLightShining = TurnLightShining(_left);
                StartCoroutine(mTurnLightShining);
            }
        }

        public void OnTurnRight(UISprite _left, UISprite _right)
        {
            // Same toggling as OnTurnLeft with the sides swapped.
            if (mTurnLightShining != null)
            {
                StopCoroutine(mTurnLightShining);
                mTurnLightShining = null;
                _left.enabled = true;
                _right.enabled = true;

                if (mCurrentShiningTurnLight != _right)
                {
                    mTurnLightShining = TurnLightShining(_right);
                    StartCoroutine(mTurnLightShining);
                }
            }
            else
            {
                mTurnLightShining = TurnLightShining(_right);
                StartCoroutine(mTurnLightShining);
            }
        }

        /// <summary>
        /// Flips the sprite's visibility every 0.5 seconds, so it is lit for half of each
        /// one-second cycle and plays the turn-light sound each time it comes on; it loops until a
        /// turn handler stops it.
        /// </summary>
        IEnumerator TurnLightShining(UISprite _turnLight)
        {
            mCurrentShiningTurnLight = _turnLight;
            while (true)
            {
                mCurrentShiningTurnLight.enabled = !mCurrentShiningTurnLight.enabled;
                if (mCurrentShiningTurnLight.enabled)
                {
                    mCar.GetCarSoundControl().PlayTurnLight();
                }
                yield return new WaitForSeconds(0.5f);
            }
        }

        public void OnButtonGravity(UIButton r_self)
        {
            // Toggles between touch steering and tilt steering through Steer.SetEnable and sets
            // the button's sprite to match the new mode.
            bool b = !mSteer.GetEnable();
            mSteer.SetEnable(b);
            if (b)
                r_self.normalSprite = "CarControl_Joystick";
            else
                r_self.normalSprite = "CarControl_Gravity";
        }

        public void ShowPrompt(string r_prompt)
        {
            // A missing label or an empty prompt leaves everything unchanged.
            if (m_labelPrompt != null
                && !r_prompt.Equals(string.Empty))
            {
                if (!m_labelPrompt.gameObject.activeSelf)
                    m_labelPrompt.gameObject.SetActive(true);
                if (!m_labelPrompt.text.Equals(r_prompt))
                    m_labelPrompt.text = r_prompt;
                // Each call cancels the earlier hide, so the label stays for a full 16 seconds
                // after the latest prompt.
                if (m_ienumPrompt != null)
                {
                    StopCoroutine(m_ienumPrompt);
                    m_ienumPrompt = null;
                }
                m_ienumPrompt = Helper.DelayToDo<UILabel>(this, 16.0f, (label) =>
                {
                    label.gameObject.SetActive(false);
                }, m_labelPrompt);
            }
        }
    }
}
