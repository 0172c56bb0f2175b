/*
 * Base scene driver. On Start it spawns the car prefab and places it at the spawn point picked by
 * the static mCarPosIndex. It then forwards Update to the car and OnDestroy to OnRelease;
 * subclasses extend these virtual steps.
 */
using UnityEngine;

namespace RENTALIO
{
        public class Scene : MonoBehaviour
        {
            public static string mSceneName = string.Empty;
            [SerializeField]
            protected Transform[] mCarPos = null;

            protected Car mCar;

            /// <summary>
            /// Static, so the chosen spawn index carries over between scene instances and scene
            /// loads.
            /// </summary>
            public static uint mCarPosIndex = 0;

            public virtual void OnInit()
            {
                GameObject obj = Resources.Load<GameObject>("Prefab/Car/CarJetta");
                if (obj)
                {
                    GameObject carGameObj = Instantiate(obj);
                    if (carGameObj)
                    {
                        mCar = carGameObj.GetComponent<Car>();
                        mCar.OnInit();
                    }
                }

                ResetCarPos();
            }

            public virtual void OnUpdate()
            {
                if (mCar)
                {
                    mCar.OnUpdate();
                }
            }
            public virtual void OnRelease() { }

            public virtual void ResetCarPos()
            {
                // An index beyond mCarPos leaves the car unmoved and not reset. A null entry still
                // resets the car where it stands.
                if (mCar != null && mCarPosIndex < mCarPos.Length)
                {
                    if (mCarPos[mCarPosIndex] != null)
                    {
                        mCar.transform.position = mCarPos[mCarPosIndex].position;
                        mCar.transform.eulerAngles = mCarPos[mCarPosIndex].eulerAngles;
                    }
                    mCar.Reset();
                }
            }

            void Start()
            {
                OnInit();
            }

            void Update()
            {
                OnUpdate();
            }

            void OnDestroy()
            {
                OnRelease();
            }
        }
}
