/*
 * Wraps the MtaService analytics calls and skips every one of them in Windows players and the
 * Windows editor. As a component on a scene object, it records a page begin and end under the name
 * set in the Inspector. The static helpers start the service with an app key chosen for the
 * platform. They also bracket sessions with paired custom events named Count_KeMu1 to Count_KeMu3,
 * each tagged with a user ID. GameStart calls OnInit at boot, and SceneKm2 and SceneKm3 call the
 * Km2 and Km3 begin and end pairs.
 */
using UnityEngine;

namespace RENTALIO
{
        public class MTATimeCompute : MonoBehaviour
        {
            void Awake()
            {
                // Awake and OnDestroy pair a page begin with its end over this object's lifetime,
                // both under m_sceneName.
                TrackBeginPage(m_sceneName);
            }
            void OnDestroy()
            {
                TrackEndPage(m_sceneName);
            }

            public static void TrackBeginPage(string r_name)
            {
                if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
                    MtaService.TrackBeginPage(r_name);
            }
            public static void TrackEndPage(string r_name)
            {
                if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
                    MtaService.TrackEndPage(r_name);
            }

            public static void TrackCustomBeginKVEvent_Km1()
            {
                TrackCustomBeginKVEvent("Count_KeMu1");
            }
            public static void TrackCustomEndKVEvent_KM1()
            {
                TrackCustomEndKVEvent("Count_KeMu1");
            }

            public static void TrackCustomBeginKVEvent_Km2()
            {
                TrackCustomBeginKVEvent("Count_KeMu2");
            }
            public static void TrackCustomEndKVEvent_KM2()
            {
                TrackCustomEndKVEvent("Count_KeMu2");
            }

            public static void TrackCustomBeginKVEvent_Km3()
            {
                TrackCustomBeginKVEvent("Count_KeMu3");
            }
            public static void TrackCustomEndKVEvent_KM3()
            {
                TrackCustomEndKVEvent("Count_KeMu3");
            }

            /// <summary>
            /// A begin and its end must use the same event name. Both send a one-entry dictionary
            /// whose key is UserID.
            /// </summary>
            private static void TrackCustomBeginKVEvent(string r_name)
            {
                if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
                {
                    string uid = MtaService.GetMid();
                    // GetMid may return null. In that case a fixed fallback string is sent and the
                    // event is still tracked.
                    if (uid == null) uid = "unkown";
                    System.Collections.Generic.Dictionary<string, string> dict = new System.Collections.Generic.Dictionary<string, string>();
                    dict.Add("UserID", uid);
                    MtaService.TrackCustomBeginKVEvent(r_name, dict);
                }
            }

            private static void TrackCustomEndKVEvent(string r_name)
            {
                if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
                {
                    string uid = MtaService.GetMid();
                    if (uid == null) uid = "unkown";
                    System.Collections.Generic.Dictionary<string, string> dict = new System.Collections.Generic.Dictionary<string, string>();
                    dict.Add("UserID", uid);
                    MtaService.TrackCustomEndKVEvent(r_name, dict);
                }
            }
            public static void OnInit()
            {
                if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
                {
                    string mtaUid = "YOUR_MTA_APP_KEY";
                    // The generic key stays in use on platforms other than iOS and Android. The
                    // service starts with whichever key matches the running platform.
                    if (Application.platform == RuntimePlatform.IPhonePlayer)
                        mtaUid = "YOUR_MTA_IOS_APP_KEY";
                    else if (Application.platform == RuntimePlatform.Android)
                        mtaUid = "YOUR_MTA_ANDROID_APP_KEY";
                     MtaService.StartStatServiceWithAppKey(mtaUid);
                }
            }
            /// <summary>
            /// Page name read by Awake and OnDestroy. It is set per scene in the Inspector and is
            /// empty by default.
            /// </summary>
            [SerializeField]
            private string m_sceneName = string.Empty;
        }
}
