/*
 * Builds the message box in code. It has a text label, a logo sprite, and positive and negative
 * buttons wired to OnPositive and OnNegative. Only the buttons' inner labels are handed to
 * RENTALIO.MessageBox.
 */
using UnityEngine;

namespace Prefab.UI
{
    public static class MessageBox
    {
        public static GameObject Build()
        {
            GameObject root = new GameObject("MessageBox");
            RENTALIO.MessageBox ui = root.AddComponent<RENTALIO.MessageBox>();
            View.Set(ui, "m_labelText", View.Label(root, "Text", "", 0, 60));
            View.Set(ui, "m_labelPositive", View.Button(root, "Positive", "", ui, "OnPositive", -120, -80).GetComponentInChildren<UILabel>());
            View.Set(ui, "m_labelNegative", View.Button(root, "Negative", "", ui, "OnNegative", 120, -80).GetComponentInChildren<UILabel>());
            View.Set(ui, "m_spriteLogo", View.Sprite(root, "Logo", "MessageBox_Logo", 0, 160));
            return root;
        }
    }
}
