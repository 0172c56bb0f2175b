using UnityEngine;

namespace Prefab.UI
{
    public static class LoadingUI
    {
        public static GameObject Build()
        {
            GameObject root = new GameObject("LoadingUI");
            RENTALIO.LoadingUI ui = root.AddComponent<RENTALIO.LoadingUI>();
            View.Set(ui, "m_bg", View.Sprite(root, "Background", "Loading_bg"));
            View.Set(ui, "m_rotation", View.Sprite(root, "Spinner", "Loading_Rotation"));
            return root;
        }
    }
}
