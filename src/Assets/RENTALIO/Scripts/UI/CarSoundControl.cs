/*
 * Drives the car's audio from per-frame control input. Three AudioSources added at init carry the
 * engine sound, the horn and one-shot effects, and they play from a clip table loaded from
 * Resources. OnUpdate runs the engine chain: a first start clip, then a second, then a looping
 * engine sound tuned to engine speed. It also raises warning clips for risky gear, clutch and
 * throttle input by comparing this frame's state with the state saved last frame. Warnings go
 * through per-clip delayed coroutines that double as a cooldown. OnInit must run before any other
 * call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RENTALIO
{
        public class CarSoundControl : MonoBehaviour
        {
            /// <summary>
            /// Each value indexes mAudioSource, and MAX is both the array length and the bound the
            /// sound helpers check.
            /// </summary>
            enum AudioSourceType
            {
                Engine,         //引擎声音
                SpeakerHorn,    //喇叭
                Effect,         //特效声

                MAX
            }

            /// <summary>
            /// Each value indexes mAudioClip and must stay in the same order as the path table in
            /// OnInit. MAX is the clip count.
            /// </summary>
            enum AudioClipType
            {
                Fire1,
                Fire2,
                Engine,
                EngineShutDown,
                FireOver3Sec,
                TurnLight,
                SpeakerHorn,
                GainOilWithNullGear,
                FireWithN,
                FireGearNoNull,
                GearChangeWhithCluth,
                JumpGear,

                MAX
            }

            public void OnInit()
            {
                // Paths are loaded by position, so entry n must match AudioClipType n. A missing
                // asset leaves a null clip, which the play helpers skip.
                string[] path = new string[]
                {
                    "Sound/Car/CarFireUp_0",    //Fire1
                    "Sound/Car/CarFireUp_1",    //Fire2
                    "Sound/Car/CarEngine",      //Engine
                    "Sound/Car/CarEngineShutDown",  //EngineShutDown
                    "Sound/Car/FireOver3Sec",   //FireOver3Sec
                    "Sound/Car/TurnLight",  //TurnLight
                    "Sound/Car/SpeakerHorn",    //SpeakerHorn
                    "Sound/Car/GainOilWithNullGear",    //GainOilWithNullGear
                    "Sound/Car/FireWithN",  //FireWithN
                    "Sound/Car/FireGearNoNull", //FireGearNoNull
                    "Sound/Car/GearChangeWhithCluth",   //GearChangeWhithCluth
                    "Sound/Car/JumpGear"    //JumpGear
                };

                for (int n = 0; n < (int)AudioClipType.MAX; ++n)
                {
                    mAudioClip[n] = Resources.Load<AudioClip>(path[n]);
                }

                for (int n = 0; n < mAudioSource.Length; ++n)
                {
                    mAudioSource[n] = gameObject.AddComponent<AudioSource>();
                    mAudioSource[n].loop = false;
                    mAudioSource[n].playOnAwake = false;
                }
            }

            /// <summary>
            /// joystick is this frame's input, inter supplies engine speed, and _currentFireUp is
            /// whether the engine runs now. The saved previous values are updated only at the end,
            /// so the checks before them compare against last frame.
            /// </summary>
            public void OnUpdate(CarHelper.Joystick joystick, CarInter inter, bool _currentFireUp)
            {
                //由于是持续性声音播放，而Car脚本中FireUp在调用引擎起步停止方法下直接设置值，因此通过引擎声音状态进行声音播放控制		
                PlayEngineSound(joystick, inter, _currentFireUp);
                //判断挡位还在空挡，但当前已起步且油门较大时，播放提示音效
                if (_currentFireUp && joystick.mGear == 0 && joystick.mOil > 0.3f)
                {
                    // Example: engine running, gear 0, mOil 0.5. After 1 s in this state the clip
                    // plays, and 1 s later its slot clears and the next frame schedules it again,
                    // so it repeats about every 2 s. Leaving the state cancels a play that is
                    // still pending.
                    StartAudioIEnumerator(AudioClipType.GainOilWithNullGear, 1, 1);
                }
                else
                {
                    StopAudioIEnumerator(AudioClipType.GainOilWithNullGear);
                }
                WarningEffectAtFireUp(mCurrentJoystick, joystick, mCurrentFireUp, _currentFireUp);
                mCurrentFireUp = _currentFireUp;
                CarHelper.CopyJoystick(ref mCurrentJoystick, joystick);
            }

            #region 声音控制
            /// <summary>
            /// True only when the source holds exactly this clip and is playing. A different or
            /// finished clip gives false.
            /// </summary>
            private bool IsSoundPlaying(AudioSourceType _sourceType, AudioClipType _clipType)
            {
                if (_sourceType < AudioSourceType.MAX && _clipType < AudioClipType.MAX)
                {
                    if (mAudioSource[(int)_sourceType].clip == mAudioClip[(int)_clipType])
                        return mAudioSource[(int)_sourceType].isPlaying;
                }
                return false;
            }

            /// <summary>
            /// The source restarts only when the requested clip differs from the assigned one, so
            /// calling this every frame keeps the current playback instead of restarting it. A null
            /// clip is ignored.
            /// </summary>
            private void PlaySoundOnUpdate(AudioSourceType _sourceType, AudioClipType _clipType, bool _loop = true)
            {
                if (_sourceType < AudioSourceType.MAX && _clipType < AudioClipType.MAX)
                {
                    if (mAudioClip[(int)_clipType] != null && mAudioSource[(int)_sourceType].clip != mAudioClip[(int)_clipType])
                    {
                        mAudioSource[(int)_sourceType].Stop();
                        mAudioSource[(int)_sourceType].clip = mAudioClip[(int)_clipType];
                        mAudioSource[(int)_sourceType].loop = _loop;
                        mAudioSource[(int)_sourceType].Play();
                    }
                }
            }

            /// <summary>
            /// With the default MAX, the source is cleared whatever it holds; otherwise only when
            /// it holds the given clip. Volume and pitch go back to 1 so engine-speed tuning does
            /// not carry over to the next clip.
            /// </summary>
            private void CleanSound(AudioSourceType _sourceType, AudioClipType _clipType = AudioClipType.MAX)
            {
                bool isResult = false;
                if (_sourceType < AudioSourceType.MAX)
                {
                    if (_clipType < AudioClipType.MAX)
                    {
                        if (mAudioSource[(int)_sourceType].clip == mAudioClip[(int)_clipType])
                            isResult = true;
                    }
                    else
                        isResult = true;
                }
                if (isResult)
                {
                    mAudioSource[(int)_sourceType].volume = 1;
                    mAudioSource[(int)_sourceType].pitch = 1;
                    mAudioSource[(int)_sourceType].Stop();
                    mAudioSource[(int)_sourceType].clip = null;
                }
            }

            /// <summary>
            /// A non-immediate stop only turns looping off, letting the current pass of the clip
            /// finish on its own.
            /// </summary>
            private void StopSound(AudioSourceType _sourceType, bool _isImmediate)
            {
                if (_sourceType < AudioSourceType.MAX && mAudioSource[(int)_sourceType].isPlaying)
                {
                    mAudioSource[(int)_sourceType].loop = false;
                    if (_isImmediate)
                        mAudioSource[(int)_sourceType].Stop();
                }
            }
            #endregion

            //车的引擎声音控制
            private void PlayEngineSound(CarHelper.Joystick joystick, CarInter inter, bool _currentFireUp)
            {
                // While the start input is held, Fire1 plays once unless the engine loop is
                // already playing or Fire2 is still sounding. The FireOver3Sec clip is scheduled 3
                // s ahead and cancelled as soon as the input is released.
                if (joystick.mFireUp)//起步状态
                {
                    if (!IsSoundPlaying(AudioSourceType.Engine, AudioClipType.Engine))
                    {
                        if (mAudioSource[(int)AudioSourceType.Engine].clip != mAudioClip[(int)AudioClipType.Fire2] || !mAudioSource[(int)AudioSourceType.Engine].isPlaying)
                            PlaySoundOnUpdate(AudioSourceType.Engine, AudioClipType.Fire1, false);    //起步声(0)
                    }
                    StartAudioIEnumerator(AudioClipType.FireOver3Sec, 3, 1);   //定时3s后检测是否启动
                }
                else//未启动
                {
                    // On release, Fire2 stops looping and finishes its current pass instead of
                    // cutting off.
                    if (IsSoundPlaying(AudioSourceType.Engine, AudioClipType.Fire2))  //熄火声(1)
                        StopSound(AudioSourceType.Engine, false);

                    StopAudioIEnumerator(AudioClipType.FireOver3Sec);
                }

                // Chains the start clips: once Fire1 has finished, Fire2 follows, looping only
                // while the start input is still held.
                if (mAudioSource[(int)AudioSourceType.Engine].clip == mAudioClip[(int)AudioClipType.Fire1] && !mAudioSource[(int)AudioSourceType.Engine].isPlaying)
                    PlaySoundOnUpdate(AudioSourceType.Engine, AudioClipType.Fire2, joystick.mFireUp);

                // _currentFireUp is the running state reported by the caller, separate from the
                // start input. The engine loop waits until both start clips have stopped.
                if (_currentFireUp)
                {
                    if (!IsSoundPlaying(AudioSourceType.Engine, AudioClipType.Fire1) && !IsSoundPlaying(AudioSourceType.Engine, AudioClipType.Fire2))
                    {
                        PlaySoundOnUpdate(AudioSourceType.Engine, AudioClipType.Engine);
                        //根据引擎转速来控制声音大小和音调
                        float engineRpm = inter.GetEngineSpeed();
                        // Volume is 0.4 + 0.003 × speed and pitch is 0.25 + 0.003 × speed. Speed
                        // 200 gives volume 1.0 and pitch 0.85; speed 0 gives 0.4 and 0.25. Both
                        // are reapplied every frame.
                        mAudioSource[(int)AudioSourceType.Engine].volume = 0.4f + 0.6f * engineRpm * 0.005f;
                        mAudioSource[(int)AudioSourceType.Engine].pitch = 0.25f + 0.6f * engineRpm * 0.005f;
                    }

                }
                else
                {
                    // The source is cleared only if it holds the engine loop, so a start clip that
                    // is still finishing is left alone.
                    CleanSound(AudioSourceType.Engine, AudioClipType.Engine);
                    if (mCurrentFireUp != _currentFireUp)//判断是由开到关还是由关到开，只在开到关播放该声音
                        PlayEffect(AudioClipType.EngineShutDown); //关音效
                }
            }

            private void PlayEffect(AudioClipType _type)
            {
                if (_type < AudioClipType.MAX)
                    PlayEffect(mAudioClip[(int)_type]);
            }

            /// <summary>
            /// PlayOneShot layers clips on the shared Effect source without replacing its clip, so
            /// several effects can overlap.
            /// </summary>
            public void PlayEffect(AudioClip _clip)
            {
                if (mAudioSource[(int)AudioSourceType.Effect] && _clip)
                    mAudioSource[(int)AudioSourceType.Effect].PlayOneShot(_clip);
            }

            public void PlayTurnLight()
            {
                PlayEffect(AudioClipType.TurnLight);
            }

            #region 按键声音效果
            /// <summary>
            /// Call every frame with the horn input. True keeps the horn clip looping and starts it
            /// only if it is not already playing; false stops it. Nothing happens if the source or
            /// the clip is missing.
            /// </summary>
            public void UpdatePlaySpeakerHorn(bool _isPlaying)
            {
                if (mAudioSource[(int)AudioSourceType.SpeakerHorn] && mAudioClip[(int)AudioClipType.SpeakerHorn])
                {
                    if (_isPlaying)
                    {
                        if (mAudioSource[(int)AudioSourceType.SpeakerHorn].clip != mAudioClip[(int)AudioClipType.SpeakerHorn])
                            mAudioSource[(int)AudioSourceType.SpeakerHorn].clip = mAudioClip[(int)AudioClipType.SpeakerHorn];
                        if (!mAudioSource[(int)AudioSourceType.SpeakerHorn].loop)
                            mAudioSource[(int)AudioSourceType.SpeakerHorn].loop = true;
                        if (!mAudioSource[(int)AudioSourceType.SpeakerHorn].isPlaying)
                            mAudioSource[(int)AudioSourceType.SpeakerHorn].Play();
                    }
                    else
                    {
                        if (mAudioSource[(int)AudioSourceType.SpeakerHorn].isPlaying)
                            mAudioSource[(int)AudioSourceType.SpeakerHorn].Stop();
                    }
                }
            }
            #endregion

            /// <summary>
            /// _fireUp_old is last frame's running state. Example: the start input is held with the
            /// engine off. In gear 2 this plays the not-in-neutral warning; in gear 0 with mClutch
            /// 0.1 the neutral warning plays instead.
            /// </summary>
            private void WarningEffectAtFireUp(CarHelper.Joystick _joystick_old, CarHelper.Joystick _joystick_current, bool _fireUp_old, bool _fireUp_current)
            {
                if (_joystick_current.mFireUp && !_fireUp_old)
                {
                    if (_joystick_current.mGear != 0)
                        StartAudioIEnumerator(AudioClipType.FireGearNoNull, 0, 1.5f);
                    else if (_joystick_current.mClutch < 0.2f)
                        StartAudioIEnumerator(AudioClipType.FireWithN, 0, 1.5f);
                }
                // Gear checks run only if the engine was running last frame. These count as jumps:
                // 1→3, 2→-1 and -1→2. These do not: 2→3, 3→1 and 1→-1.
                if (_fireUp_old)
                {
                    if (_joystick_current.mGear != 0)
                    {
                        bool isResult = false;
                        if (_joystick_current.mGear < 0)
                        {
                            if (_joystick_old.mGear > 1)
                                isResult = true;
                        }
                        else if (_joystick_current.mGear > 1)
                        {
                            if (_joystick_old.mGear < 0)
                                isResult = true;
                            else if (Mathf.Abs(_joystick_current.mGear - _joystick_old.mGear) > 1)
                                isResult = true;
                        }
                        if (isResult)
                            StartAudioIEnumerator(AudioClipType.JumpGear, 0, 1.5f);
                    }
                    // Any gear change while mClutch is below 0.6 plays this warning, independent
                    // of the jump check.
                    if (_joystick_current.mGear != _joystick_old.mGear && _joystick_current.mClutch < 0.6f)
                        StartAudioIEnumerator(AudioClipType.GearChangeWhithCluth, 0, 1.5f);
                }
            }

            #region 协程播放音效
            /// <summary>
            /// Maps each clip to its pending delayed-play coroutine. A null value or a missing key
            /// means nothing is pending. Requests for the same clip from any caller share one slot.
            /// </summary>
            Dictionary<AudioClip, IEnumerator> mAudioIEnumDic = new Dictionary<AudioClip, IEnumerator>();
            private void StartAudioIEnumerator(AudioClipType _type, float _time, float _interval)
            {
                StartAudioIEnumerator(mAudioClip[(int)_type], _time, _interval);
            }

            /// <summary>
            /// While a coroutine for this clip is pending, the call is ignored. Otherwise the clip
            /// plays after _time seconds and the slot clears _interval seconds later, so it plays
            /// at most once per _time + _interval. Example: _time 0 and _interval 1.5, requested
            /// every frame, give one play every 1.5 s.
            /// </summary>
            public void StartAudioIEnumerator(AudioClip _clip, float _time, float _interval)
            {
                if (_clip != null)
                {
                    IEnumerator ienumerator = null;
                    if (mAudioIEnumDic.ContainsKey(_clip))
                        mAudioIEnumDic.TryGetValue(_clip, out ienumerator);
                    if (ienumerator == null)
                    {
                        ienumerator = Helper.DelayToDo<MonoBehaviour>(this, _time, (obj) =>
                        {
                            PlayEffect(_clip);
                            Helper.DelayToDo<MonoBehaviour>(this, _interval, (object_interval) =>
                            {
                                StopAudioIEnumerator(_clip);
                            }, null);
                        }, null);
                        if (mAudioIEnumDic.ContainsKey(_clip))
                            mAudioIEnumDic.Remove(_clip);
                        mAudioIEnumDic.Add(_clip, ienumerator);
                    }
                }
            }

            private void StopAudioIEnumerator(AudioClipType _type)
            {
                StopAudioIEnumerator(mAudioClip[(int)_type]);
            }

            /// <summary>
            /// Stopping the coroutine cancels a play not yet made. The key is re-added with null so
            /// the next start request creates a fresh coroutine.
            /// </summary>
            public void StopAudioIEnumerator(AudioClip _clip)
            {
                if (_clip != null)
                {
                    IEnumerator ienumerator = null;
                    if (mAudioIEnumDic.ContainsKey(_clip))
                        mAudioIEnumDic.TryGetValue(_clip, out ienumerator);
                    if (ienumerator != null)
                    {
                        StopCoroutine(ienumerator);
                        ienumerator = null;
                        mAudioIEnumDic.Remove(_clip);
                        mAudioIEnumDic.Add(_clip, ienumerator);
                    }
                }
            }
            #endregion

            #region 声音逻辑参数
            /// <summary>
            /// Engine running state from the previous OnUpdate, read by the shutdown and warning
            /// checks.
            /// </summary>
            private bool mCurrentFireUp = false;
            private AudioSource[] mAudioSource = new AudioSource[(int)AudioSourceType.MAX];
            private AudioClip[] mAudioClip = new AudioClip[(int)AudioClipType.MAX];
            /// <summary>
            /// Joystick state from the previous OnUpdate, compared with the current one to detect
            /// gear changes.
            /// </summary>
            private CarHelper.Joystick mCurrentJoystick = new CarHelper.Joystick();
            #endregion
        }
}
