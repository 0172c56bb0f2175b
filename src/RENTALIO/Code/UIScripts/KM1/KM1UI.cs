/*
 * Screen that switches between a selection panel and a question panel and shows only one of them
 * at a time. OnInit passes this screen to both panels, then opens on the selection panel.
 * ShowQuestion swaps to the question panel. Hiding the screen saves KM1Data to XML and ends page
 * tracking.
 */
using UnityEngine;

namespace RENTALIO
{
    public class KM1UI : UI
    {
        [SerializeField]
        private KM1SelectionPanel m_select = null;

        [SerializeField]
        private KM1QuestionPanel m_question = null;

        public override void OnInit(Camera _camera)
        {
            base.OnInit(_camera);
            m_select.OnInit(this);
            m_question.OnInit(this);

            ShowPanel();
        }

        public override void OnVisible(bool r_visible)
        {
            if (r_visible)
            {
                MTATimeCompute.TrackBeginPage("KeMu1");
                MTATimeCompute.TrackCustomBeginKVEvent_Km1();
            }
            else
            {
                // Saving runs on every hide, including when StartUI switches tabs, because
                // UIControl.DestroyUI calls OnVisible(false).
                KM1Data.GetInstance().SaveDataToXML();
                MTATimeCompute.TrackEndPage("KeMu1");
                MTATimeCompute.TrackCustomEndKVEvent_KM1();
            }
            base.OnVisible(r_visible);
        }

        public void ShowPanel()
        {
            m_select.ResetSelectionButtonsByPage();
            m_select.gameObject.SetActive(true);
            m_question.gameObject.SetActive(false);
        }

        public void ShowQuestion()
        {
            m_question.gameObject.SetActive(true);
            m_question.Refresh();
            m_select.gameObject.SetActive(false);
        }
    }
}
