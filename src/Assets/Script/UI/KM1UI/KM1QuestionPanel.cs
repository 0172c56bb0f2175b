/*
 * Shows one quiz question from KM1Data and records the chosen option. Clicking a toggle checks it
 * at once, then after one second stores the answer and advances to the next question, or on the
 * last question saves and returns to the owning KM1UI's panel. Refresh redraws the question,
 * options, image, number and stored choice for the current index. The return button commits any
 * choice still waiting out its delay before saving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace RENTALIO
{
    public class KM1QuestionPanel : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_labelQuestion;
        [SerializeField]
        private UITexture m_textureImage;
        [SerializeField]
        private KM1Toggle m_toggleA;
        [SerializeField]
        private KM1Toggle m_toggleB;
        [SerializeField]
        private KM1Toggle m_toggleC;
        [SerializeField]
        private KM1Toggle m_toggleD;
        [SerializeField]
        private UILabel m_labelCount;
        [SerializeField]
        private UILabel m_labelIndex;
        private KM1UI m_ui;

        private IEnumerator m_ienumSetAnswer;
        /// <summary>
        /// Answer of the latest click, kept so OnButtonReturn can commit it when leaving during the
        /// delay.
        /// </summary>
        private string m_strPendingAnswer;

        public void OnInit(KM1UI r_ui)
        {
            m_toggleA.OnInit(OnToggleClicked);
            m_toggleB.OnInit(OnToggleClicked);
            m_toggleC.OnInit(OnToggleClicked);
            m_toggleD.OnInit(OnToggleClicked);
            // The total shown after the current number, e.g. "/894".
            m_labelCount.text = "/" + KM1Data.QUESTION_MAX.ToString();
            m_ui = r_ui;
        }

        private void OnToggleClicked(KM1Toggle r_toggle)
        {
            // The check mark is drawn first so the choice is visible during the delay.
            RefreshToggles(r_toggle);
            // A new click within the second cancels the previous pending commit, so only the last
            // choice counts.
            if (m_ienumSetAnswer != null)
                StopCoroutine(m_ienumSetAnswer);
            m_strPendingAnswer = r_toggle.GetAnswer();
            m_ienumSetAnswer = Helper.DelayToDo<string>(this, 1.0f,
            (strAnswer) =>
            {
                KM1Data.GetInstance().SetCurrentAnswer(strAnswer);
                // Answering index 893 gives 894, which equals QUESTION_MAX, so the data is saved
                // and the panel is left instead of advancing.
                int index = KM1Data.GetInstance().mCurrentQuestionIndex + 1;
                if (index >= KM1Data.QUESTION_MAX)
                {
                    KM1Data.GetInstance().SaveDataToXML();
                    m_ui.ShowPanel();
                }
                else
                {
                    KM1Data.GetInstance().mCurrentQuestionIndex = index;
                    Refresh();
                }
                m_ienumSetAnswer = null;
            }, r_toggle.GetAnswer());
        }

        public void OnButtonReturn()
        {
            // If the one-second delay is still running, its answer is written now, because
            // stopping the coroutine drops its callback.
            if (m_ienumSetAnswer != null)
            {
                StopCoroutine(m_ienumSetAnswer);
                m_ienumSetAnswer = null;
                KM1Data.GetInstance().SetCurrentAnswer(m_strPendingAnswer);
            }
            KM1Data.GetInstance().SaveDataToXML();
            m_ui.ShowPanel();
        }

        public void Refresh()
        {
            Question question = KM1Data.GetInstance().GetQuestion();
            m_labelQuestion.text = question.text;
            m_toggleA.SetText(question.a);
            m_toggleB.SetText(question.b);
            m_toggleC.SetText(question.c);
            m_toggleD.SetText(question.d);
            // An empty image name clears the texture; any other name is loaded from Resources
            // under Question.
            if (question.image.Equals(string.Empty))
                m_textureImage.mainTexture = null;
            else
                m_textureImage.mainTexture = Resources.Load<Texture>("Question/" + question.image); 

            
            // Shown 1-based, so index 0 reads "1".
            m_labelIndex.text = (KM1Data.GetInstance().mCurrentQuestionIndex + 1).ToString();

            string strAnswer = KM1Data.GetInstance().GetCurrentAnswer();
            // Restores the check from the stored answer; "N" or any other value leaves all four
            // unchecked.
            if(strAnswer.Equals("A"))
                RefreshToggles(m_toggleA);
            else if (strAnswer.Equals("B"))
                RefreshToggles(m_toggleB);
            else if (strAnswer.Equals("C"))
                RefreshToggles(m_toggleC);
            else if (strAnswer.Equals("D"))
                RefreshToggles(m_toggleD);
            else
                RefreshToggles(null);
        }

        /// <summary>
        /// Only the toggle equal to the argument ends up checked, and null unchecks all four.
        /// </summary>
        private void RefreshToggles(KM1Toggle r_toggleCheck)
        {
            KM1Toggle[] toggles = { m_toggleA, m_toggleB, m_toggleC, m_toggleD };
            for (int i = 0; i < toggles.Length; i++)
            {
                toggles[i].Check(toggles[i] == r_toggleCheck);
            }
        }
    }
}
