// Stand-in for the Unity engine's Camera, AudioSource, Rigidbody, colliders and Physics: an orthographic 1280x720 screen two world
// units high; sounds that keep their clip and playing state and print when they start and stop; boxes that meet moving bodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public const float SCREEN_WIDTH = 1280;
        public const float SCREEN_HEIGHT = 720;
        const float PIXELS_PER_UNIT = SCREEN_HEIGHT / 2;

        public Vector3 ScreenToWorldPoint(Vector3 _screen)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (_screen.x - SCREEN_WIDTH / 2) / PIXELS_PER_UNIT, p.y + (_screen.y - SCREEN_HEIGHT / 2) / PIXELS_PER_UNIT, p.z + _screen.z);
        }

        /// <summary>
        /// Ignores the camera's rotation and projection settings, unlike Unity: a point 1 unit
        /// right of the camera lands at x 1000, 360 pixels right of the centre.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 _world)
        {
            Vector3 p = _world - transform.position;
            return new Vector3(p.x * PIXELS_PER_UNIT + SCREEN_WIDTH / 2, p.y * PIXELS_PER_UNIT + SCREEN_HEIGHT / 2, p.z);
        }

        public override string ToString() { return "Camera at " + transform.position + " looking " + transform.eulerAngles; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake;
        public float volume = 1;
        public float pitch = 1;
        bool m_playing;
        float m_startTime;

        public bool isPlaying { get { return m_playing && clip != null && (loop || Engine.s_realTime - m_startTime < clip.length); } }

        public void Play()
        {
            m_playing = true;
            m_startTime = Engine.s_realTime;
            Console.WriteLine("sound: play " + clip?.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (isPlaying)
                Console.WriteLine("sound: stop " + clip.name);
            m_playing = false;
        }

        public void PlayOneShot(AudioClip _clip)
        {
            Console.WriteLine("sound: play " + _clip.name);
        }

        public override string ToString()
        {
            return "AudioSource " + (clip == null ? "-" : clip.name + (isPlaying ? " playing" : " stopped") + (loop ? " loop" : "") + string.Format(" pitch {0:0.##}", pitch));
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Only velocity is modelled: Physics.Step moves the body by it, with no gravity or mass,
        /// whereas Unity's Rigidbody falls under gravity by default.
        /// </summary>
        public Vector3 velocity;

        public override string ToString() { return "Rigidbody at " + transform.position + string.Format(" speed {0:0.##} m/s", velocity.magnitude); }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool Overlaps(BoxCollider _other)
        {
            Vector3 a = transform.TransformPoint(center), b = _other.transform.TransformPoint(_other.center);
            Vector3 sa = Vector3.Scale(size, transform.lossyScale), sb = Vector3.Scale(_other.size, _other.transform.lossyScale);
            return Math.Abs(a.x - b.x) * 2 < Math.Abs(sa.x) + Math.Abs(sb.x)
                && Math.Abs(a.y - b.y) * 2 < Math.Abs(sa.y) + Math.Abs(sb.y)
                && Math.Abs(a.z - b.z) * 2 < Math.Abs(sa.z) + Math.Abs(sb.z);
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        static HashSet<Tuple<Rigidbody, BoxCollider>> s_contacts = new HashSet<Tuple<Rigidbody, BoxCollider>>();

        // Moves each body by its velocity; a body whose box meets another box hears of it, and a solid box stops it.
        internal static void Step(float _deltaTime)
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject go in Engine.Objects())
            {
                if (go.activeInHierarchy)
                {
                    boxes.AddRange(go.GetComponents<BoxCollider>());
                    bodies.AddRange(go.GetComponents<Rigidbody>());
                }
            }
            foreach (Rigidbody body in bodies)
            {
                Vector3 start = body.transform.position;
                body.transform.position = start + body.velocity * _deltaTime;
                BoxCollider box = body.GetComponent<BoxCollider>();
                bool stopped = false;
                foreach (BoxCollider other in boxes)
                {
                    if (box == null || other.transform.root == body.transform.root)
                        continue;
                    Tuple<Rigidbody, BoxCollider> contact = Tuple.Create(body, other);
                    string when = box.Overlaps(other) ? (s_contacts.Add(contact) ? "Enter" : "Stay") : (s_contacts.Remove(contact) ? "Exit" : null);
                    if (when == null)
                        continue;
                    // Only the moving body's object is told, and only if it has its own
                    // BoxCollider; Unity also tells the other collider's object.
                    if (other.isTrigger)
                    {
                        body.gameObject.SendMessage("OnTrigger" + when, other);
                    }
                    else
                    {
                        body.gameObject.SendMessage("OnCollision" + when, new Collision { gameObject = other.gameObject });
                        stopped |= when != "Exit";
                    }
                }
                if (stopped)
                {
                    body.transform.position = start;
                    body.velocity = Vector3.zero;
                }
            }
            s_contacts.RemoveWhere(c => c.Item1.m_destroyed || c.Item2.m_destroyed);
        }
    }
}
