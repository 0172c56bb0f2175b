/*
 * Builds the KM1 question screen in code. A selection panel holds 50 buttons in a 10-by-5 grid
 * with previous and next page buttons. A question panel holds text, an image, four answer toggles
 * A to D, index and count labels and a return button. Both panels are handed to RENTALIO.KM1UI by
 * field name.
 */
using UnityEngine;
using RENTALIO;

namespace Prefab.UI
{
    public static class KM1UI
    {
        public static GameObject Build()
        {
            GameObject root = new GameObject("KM1UI");
            RENTALIO.KM1UI ui = root.AddComponent<RENTALIO.KM1UI>();

            KM1SelectionPanel select = View.Add<KM1SelectionPanel>(root, "Select");
            KM1SelectionButton[] buttons = new KM1SelectionButton[50];
            for (int i = 0; i < buttons.Length; i++)
            {
                // The column is i % 10 and the row is i / 10, 60 pixels apart. Button1 sits at
                // (-180, 200), Button11 at (-180, 140) and Button50 at (360, -40).
                UISprite sprite = View.Sprite(select.gameObject, "Button" + (i + 1), "KM1_Button_bg", -180 + i % 10 * 60, 200 - i / 10 * 60);
                buttons[i] = sprite.gameObject.AddComponent<KM1SelectionButton>();
                View.Set(buttons[i], "m_sprite", sprite);
                View.Set(buttons[i], "m_label", View.Label(sprite.gameObject, "Label", ""));
            }
            View.Set(select, "m_selectionButtons", buttons);
            View.Set(select, "m_buttonPrevPage", View.Button(select.gameObject, "Prev", "上一页", select, "OnButtonPrevPageClicked", -120, -160).gameObject);
            View.Set(select, "m_buttonNextPage", View.Button(select.gameObject, "Next", "下一页", select, "OnButtonNextPageClicked", 360, -160).gameObject);

            KM1QuestionPanel question = View.Add<KM1QuestionPanel>(root, "Question");
            View.Set(question, "m_labelQuestion", View.Label(question.gameObject, "Text", "", 120, 240));
            View.Set(question, "m_textureImage", View.Add<UITexture>(question.gameObject, "Image", 400, 100));
            string[] answers = { "A", "B", "C", "D" };
            for (int i = 0; i < answers.Length; i++)
            {
                // Toggles stack 70 pixels apart, A at y 160 down to D at y -50.
                KM1Toggle toggle = View.Add<KM1Toggle>(question.gameObject, answers[i], 120, 160 - i * 70);
                View.Set(toggle, "m_label", View.Label(toggle.gameObject, "Label", ""));
                View.Set(toggle, "m_check", View.Sprite(toggle.gameObject, "Check", "KM1_Check", -40, 0));
                View.Set(toggle, "m_answer", answers[i]);
                // The field name is built from the letter, so the toggles fill m_toggleA to
                // m_toggleD.
                View.Set(question, "m_toggle" + answers[i], toggle);
            }
            View.Set(question, "m_labelIndex", View.Label(question.gameObject, "Index", "", 300, -200));
            View.Set(question, "m_labelCount", View.Label(question.gameObject, "Count", "", 340, -200));
            View.Button(question.gameObject, "Return", "返回", question, "OnButtonReturn", -120, -200);
            View.Set(ui, "m_select", select);
            View.Set(ui, "m_question", question);
            return root;
        }
    }
}
