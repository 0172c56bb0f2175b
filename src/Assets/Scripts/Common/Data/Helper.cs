/*
 * Static helpers used across the game. They wire NGUI press and release callbacks by method name,
 * do vector math for stick input and angles, and create children with reset transforms. They also
 * run delayed actions as coroutines whose handles callers keep to cancel them, and save or load
 * objects as XML files.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace RENTALIO
{
        public class Helper
        {
            /// <summary>
            /// Reuses an existing UIEventTrigger or adds one, then appends a delegate for each
            /// method name on _target. Calling this again appends more delegates, so each handler
            /// runs once per call made.
            /// </summary>
            public static void InitUIEventTrigger(MonoBehaviour _target, GameObject _gameObject, string _pressFunc, string _releaseFunc)
            {
                UIEventTrigger eventTrigger = _gameObject.GetComponent<UIEventTrigger>();
                if (eventTrigger == null)
                    eventTrigger = _gameObject.AddComponent<UIEventTrigger>();
                EventDelegate eventDelegate = new EventDelegate();
                eventDelegate.target = _target;
                eventDelegate.methodName = _pressFunc;
                eventTrigger.onPress.Add(eventDelegate);
                eventDelegate = new EventDelegate();
                eventDelegate.target = _target;
                eventDelegate.methodName = _releaseFunc;
                eventTrigger.onRelease.Add(eventDelegate);
            }

            /// <summary>
            /// Scales the vector to length maxLength while keeping its direction and signs. Both
            /// (3,4) and (0.3,0.4) with 10 give (6,8). A zero vector divides 0 by 0 and yields NaN
            /// components.
            /// </summary>
            public static Vector3 ClampLocalPosition(Vector2 curLocalPosition, float maxLength)
            {
                float x = curLocalPosition.x, y = curLocalPosition.y;
                float f = maxLength;
                float newXin = Mathf.Sqrt(f * f * x * x / (y * y + x * x));
                float newYin = Mathf.Sqrt(f * f * y * y / (y * y + x * x));
                if (x < 0)
                    newXin = -Mathf.Abs(newXin);
                else
                    newXin = Mathf.Abs(newXin);
                if (y < 0)
                    newYin = -Mathf.Abs(newYin);
                else
                    newYin = Mathf.Abs(newYin);
                return new Vector3(newXin, newYin);
            }

            /// <summary>
            /// Returns the counterclockwise angle from _from to _to in the XY plane, from 0 up to
            /// under 360. For example, (1,0) to (0,1) gives 90 and (1,0) to (0,-1) gives 270. The z
            /// parts do not affect the result.
            /// </summary>
            public static float GetAngle(Vector3 _from, Vector3 _to)
            {
                Vector3 vSC = Vector3.Cross(_from, _to);
                float fAngle = Vector2.Angle(_from, _to);
                return vSC.z < 0 ? 360 - fAngle : fAngle;
            }

            public static GameObject CreateChild(Transform _parent, string _name)
            {
                return CreateChild(_parent, new GameObject(), _name);
            }

            public static GameObject CreateChild(Transform _parent, GameObject _child, string _name)
            {
                _child.name = _name;
                // Local position, rotation and scale are reset after parenting, so the child sits
                // exactly at the parent's origin.
                _child.transform.parent = _parent;
                _child.transform.localPosition = Vector3.zero;
                _child.transform.localEulerAngles = Vector3.zero;
                _child.transform.localScale = Vector3.one;
                return _child;
            }

            /// <summary>
            /// Starts the delay on _class and returns the same enumerator, which callers pass to
            /// StopCoroutine to cancel. WaitForSeconds follows Time.timeScale. The action is
            /// dropped if _class is destroyed or its GameObject is deactivated before it fires.
            /// </summary>
            public static IEnumerator DelayToDo<T>(MonoBehaviour _class, float _sec, Action<T> _action, T _arg)
            {
                IEnumerator itor = DoSomething(_sec, _action, _arg);
                _class.StartCoroutine(itor);
                return itor;
            }

            private static IEnumerator DoSomething<T>(float _sec, Action<T> _action, T _arg)
            {
                yield return new WaitForSeconds(_sec);
                _action(_arg);
            }

            public static IEnumerator DelayToDo(MonoBehaviour _class, float _sec, Action _action)
            {
                IEnumerator itor = DoSomething(_sec, _action);
                _class.StartCoroutine(itor);
                return itor;
            }

            private static IEnumerator DoSomething(float _sec, Action _action)
            {
                yield return new WaitForSeconds(_sec);
                _action();
            }

            public static void SaveObjectAsXML<T>(string path, System.Object data)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                // StreamWriter replaces any existing file at path.
                TextWriter textWriter = new StreamWriter(path);
                serializer.Serialize(textWriter, data);
                textWriter.Close();
            }

            public static T LoadObjectFromXML<T>(string path)
            {
                // A missing file gives default(T), which is null for class types, instead of an
                // exception.
                if (!File.Exists(path))
                    return default(T);
                using (System.IO.Stream stream = new FileStream(path, FileMode.Open))
                {
                    stream.Position = 0;
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // With no resolver, external resources referenced by the document are not
                    // fetched.
                    settings.XmlResolver = null;
                    XmlReader reader = XmlReader.Create(stream, settings);
                    T info = (T)serializer.Deserialize(reader);
                    reader.Close();
                    return info;
                }
            }
        }
}
