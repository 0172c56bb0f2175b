/*
 * Builds the start screen in code. Four ButtonSelectType buttons, About, KM1, KM2 and KM3, each
 * with a UILabel child, stack 120 pixels apart at x -540 from y 200 down. An exit button is wired
 * to OnButtonExit.
 */
using UnityEngine;
using RENTALIO;

namespace Prefab.UI
{
    public static class StartUI
    {
        public static GameObject Build()
        {
            GameObject root = new GameObject("StartUI");
            RENTALIO.StartUI ui = root.AddComponent<RENTALIO.StartUI>();
            string[] names = { "About", "KM1", "KM2", "KM3" };
            ButtonSelectType[] buttons = new ButtonSelectType[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                UISprite sprite = View.Sprite(root, names[i], "StartUI_Button_bg", -540, 200 - i * 120);
                View.Add<UILabel>(sprite.gameObject, "Label");
                buttons[i] = sprite.gameObject.AddComponent<ButtonSelectType>();
            }
            View.Set(ui, "m_buttonSelectType", buttons);
            View.Button(root, "Exit", "退出", ui, "OnButtonExit", -540, -300);
            return root;
        }
    }
}
