// The player's scenes, as the Unity editor would have saved them: the first scene (the UI root kept across loads, its UI camera,
// GameStart), the empty Scene_TopUI, and the 科目二 / 科目三 driving scenes with their start positions, analytics page,
// one prompt zone and one obstacle ahead of the first start.
using UnityEngine;
using Prefab;

namespace RENTALIO.Player
{
    public static class Scenes
    {
        public const float CAR_POS_SPACING = 20;

        public static void Start()
        {
            GameObject root = new GameObject("UIRoot");
            root.transform.localScale = Vector3.one * (2 / Camera.SCREEN_HEIGHT);
            root.AddComponent<DontDestroyOnLoad>();
            GameObject camera = View.Child(root, "Camera");
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            new GameObject("GameStart").AddComponent<GameStart>();

            Engine.RegisterScene("Scene_TopUI", () => { });
            // Each driving scene gets one start point per exercise in its menu, so five ITEMS
            // names give CarPos0 to CarPos4.
            Engine.RegisterScene("SceneKm2", () => BuildDrivingScene<SceneKm2>("SceneKm2", "KeMu2", Prefab.UI.KM2UI.ITEMS.Length, "前方进入考试区域，请减速慢行", false));
            Engine.RegisterScene("SceneKm3", () => BuildDrivingScene<SceneKm3>("SceneKm3", "KeMu3", Prefab.UI.KM3UI.ITEMS.Length, "请在停车区域停稳", true));
        }

        static void BuildDrivingScene<T>(string r_name, string r_page, int r_carPosCount, string r_prompt, bool r_isCarStop) where T : Scene
        {
            GameObject root = new GameObject(r_name);
            Transform[] carPos = new Transform[r_carPosCount];
            for (int i = 0; i < carPos.Length; i++)
                carPos[i] = View.Child(root, "CarPos" + i, i * CAR_POS_SPACING).transform;
            // View.Set fills fields by name: the scene's mCarPos array and MTATimeCompute's
            // m_sceneName.
            View.Set(root.AddComponent<T>(), "mCarPos", carPos);
            View.Set(View.Add<MTATimeCompute>(root, "MTATimeCompute"), "m_sceneName", r_page);

            GameObject zone = View.Child(root, "PromptZone");
            zone.transform.localPosition = new Vector3(0, 0.75f, 10);
            View.Set(zone.AddComponent<BoxCollider>(), "isTrigger", true).size = new Vector3(6, 3, 4);
            Prompt prompt = zone.AddComponent<Prompt>();
            View.Set(prompt, "m_promptText", r_prompt);
            View.Set(prompt, "m_promptClip", Resources.Load<AudioClip>("Sound/Prompt"));
            View.Set(prompt, "m_isCarStop", r_isCarStop);
            // Only the SceneKm3 zone asks for a stop, with stop time 2; SceneKm2 passes false and
            // 0.
            View.Set(prompt, "m_carStopTime", r_isCarStop ? 2f : 0f);

            GameObject obstacle = View.Child(root, "Obstacle");
            obstacle.transform.localPosition = new Vector3(0, 0.5f, 25);
            obstacle.AddComponent<BoxCollider>().size = new Vector3(4, 1, 1);
            View.Set(obstacle.AddComponent<Obstacle>(), "mNormalBroken", Resources.Load<AudioClip>("Sound/ObstacleLight"));
            View.Set(obstacle.GetComponent<Obstacle>(), "mBigBroken", Resources.Load<AudioClip>("Sound/ObstacleHeavy"));
        }
    }
}
