/*
 * Pages the quiz questions into a grid of 50 selection buttons. Page p shows indices (p-1)*50 to
 * (p-1)*50+49, each coloured by KM1Data.GetIsRight, and clicking one sets the current question and
 * asks KM1UI to show it. Previous and next buttons are shown or hidden so paging stays between the
 * first and last page.
 */
using UnityEngine;

namespace RENTALIO
{
    public class KM1SelectionPanel : MonoBehaviour
    {
        private const int SELECTION_BUTTONS_MAX = 50;

        [SerializeField]
        private KM1SelectionButton[] m_selectionButtons = new KM1SelectionButton[SELECTION_BUTTONS_MAX];
        [SerializeField]
        private GameObject m_buttonPrevPage;
        [SerializeField]
        private GameObject m_buttonNextPage;
        private KM1UI m_ui;
        /// <summary>
        /// 1-based current page, kept across visits to the panel.
        /// </summary>
        private int m_currentPage = 1;

        public void OnInit(KM1UI r_ui)
        {
            for (int i = 0; i < m_selectionButtons.Length; i++)
                m_selectionButtons[i].OnInit(OnSelectButtonClicked);
            m_buttonPrevPage.SetActive(false);
            m_buttonNextPage.SetActive(false);
            // With page 1 this shows only the next button.
            ResetPageButtons(m_currentPage);
            m_ui = r_ui;
        }

        private void OnSelectButtonClicked(int r_index)
        {
            // Rejects the -1 that blank buttons send.
            if (r_index >= 0 && r_index < KM1Data.QUESTION_MAX)
            {
                KM1Data.GetInstance().mCurrentQuestionIndex = r_index;
                m_ui.ShowQuestion();
            }
        }

        public void OnButtonPrevPageClicked()
        {
            m_currentPage--;
            ResetPageButtons(m_currentPage);
            ResetSelectionButtonsByPage();
        }

        public void OnButtonNextPageClicked()
        {
            m_currentPage++;
            ResetPageButtons(m_currentPage);
            ResetSelectionButtonsByPage();
        }

        private void ResetPageButtons(int r_page)
        {
            if (r_page <= 1)
            {
                m_buttonNextPage.SetActive(true);
                m_buttonPrevPage.SetActive(false);
            }
            else if (r_page >= KM1Data.QUESTION_MAX / SELECTION_BUTTONS_MAX + 1)
            {
                m_buttonNextPage.SetActive(false);
                m_buttonPrevPage.SetActive(true);
            }
            else
            {
                m_buttonNextPage.SetActive(true);
                m_buttonPrevPage.SetActive(true);
            }
        }

        public void ResetSelectionButtonsByPage()
        {
            KM1Data km1Data = KM1Data.GetInstance();
            for (int i = 0; i < m_selectionButtons.Length; i++)
            {
                // Page 2, button 3 gives index 53, labelled "54"; on page 18, buttons 44 to 49
                // would reach 894 to 899, so they become -1, which blanks their labels and, since
                // GetIsRight(-1) returns 0, paints them normal.
                int index = i + (m_currentPage - 1) * SELECTION_BUTTONS_MAX;
                if (index > KM1Data.QUESTION_MAX - 1) 
                    index = -1;
                m_selectionButtons[i].SetIndex(index);
                switch (km1Data.GetIsRight(index))
                {
                    case 0:
                        m_selectionButtons[i].SetType(KM1SelectionButton.Type.Normal);
                        break;
                    case -1:
                        m_selectionButtons[i].SetType(KM1SelectionButton.Type.Wrong);
                        break;
                    case 1:
                        m_selectionButtons[i].SetType(KM1SelectionButton.Type.Right);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
