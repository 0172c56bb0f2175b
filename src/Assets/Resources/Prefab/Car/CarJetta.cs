/*
 * Builds the Jetta car in code. The root gets a Car_Stick, a Rigidbody, the CarControl that moves
 * it, and a 1.8 by 1.5 by 4.5 box raised 0.75 so its bottom sits at the root. Child objects hold
 * the centre of mass, the seat camera and the sound.
 */
using UnityEngine;
using RENTALIO;

namespace Prefab.Car
{
    public static class CarJetta
    {
        public static GameObject Build()
        {
            GameObject root = new GameObject("CarJetta");
            root.AddComponent<Car_Stick>();
            root.AddComponent<Rigidbody>();
            root.AddComponent<CarControl>();
            BoxCollider box = root.AddComponent<BoxCollider>();
            box.center = new Vector3(0, 0.75f, 0);
            box.size = new Vector3(1.8f, 1.5f, 4.5f);
            View.Add<CarCoM>(root, "CoM").transform.localPosition = new Vector3(0, 0.5f, 0);
            GameObject camera = View.Add<CarMainCamera>(root, "MainCamera").gameObject;
            camera.AddComponent<Camera>();
            camera.transform.localPosition = new Vector3(-0.35f, 1.2f, 0.1f);
            View.Add<CarSoundControl>(root, "Sound");
            return root;
        }
    }
}
