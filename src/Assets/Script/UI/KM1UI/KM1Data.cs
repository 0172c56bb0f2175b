/*
 * Holds the 894-question quiz and the player's answers as a lazily created singleton. GetInstance
 * loads the saved answers and current index from km1.bin in persistent data, or starts fresh, then
 * Init fills the question texts from Resources. Answers are strings indexed like the questions,
 * with "N" meaning unanswered, and SaveDataToXML writes the state back.
 */
using UnityEngine;

namespace RENTALIO
{
    [System.Serializable]
    public class KM1Data
    {
        private static KM1Data instance = null;
        private static System.Object _lock = new System.Object();
        public static readonly int QUESTION_MAX = 894;
        public int mCurrentQuestionIndex = 0;
        private Question[] mQuestions = new Question[QUESTION_MAX];
        public string[] mAnswer = new string[QUESTION_MAX];
        private readonly static string mDataPath = Application.persistentDataPath + "/km1.bin";

        public static KM1Data GetInstance()
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops a thread that waited on the lock from loading a second time.
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = LoadDataFromXML();
                        instance.Init();
                    }
                }
            }
            return instance;
        }

        private void Init()
        {
            for (int i = 0; i < QUESTION_MAX; i++)
            {
                // Question i is read from resource TextAsset/Question/(i+1), so index 0 maps to
                // file 1; its text splits on '#' into question, correct answer, image name and
                // options A to D, so each file needs at least seven parts.
                TextAsset text = Resources.Load<TextAsset>("TextAsset/Question/" + (i + 1).ToString());
                string[] _str = text.text.Split('#');
                mQuestions[i].text = _str[0];
                mQuestions[i].answer = _str[1];
                mQuestions[i].image = _str[2];
                mQuestions[i].a = _str[3];
                mQuestions[i].b = _str[4];
                mQuestions[i].c = _str[5];
                mQuestions[i].d = _str[6];
            }
        }

        public Question GetQuestion()
        {
            // An index at or past the end yields a default Question instead of throwing.
            return mCurrentQuestionIndex < QUESTION_MAX ? mQuestions[mCurrentQuestionIndex] : default(Question);
        }

        public void SetCurrentAnswer(string _value)
        {
            mAnswer[mCurrentQuestionIndex] = _value;
        }

        public string GetCurrentAnswer()
        {
            return mAnswer[mCurrentQuestionIndex];
        }

        public int GetIsRight(int _index)
        {
            // Returns 0 for unanswered or out-of-range indices such as -1, 1 when the stored
            // answer matches the question's answer, and -1 otherwise.
            if (_index >= 0 && _index < QUESTION_MAX)
            {
                if (mAnswer[_index].Equals("N"))
                    return 0;
                else if (mAnswer[_index].Equals(mQuestions[_index].answer))
                    return 1;
                else
                    return -1;
            }

            return 0;
        }

        public void SaveDataToXML()
        {
            try 
            {
                Helper.SaveObjectAsXML<KM1Data>(mDataPath, this);
            }    
            catch (System.Exception e) 
            {
                Debug.LogError(e.Message);
            }
        }

        private static KM1Data LoadDataFromXML()
        {
            KM1Data data = Helper.LoadObjectFromXML<KM1Data>(mDataPath);
            if (data != null)
                return data;
            else
                return new KM1Data();
        }

        /// <summary>
        /// Fresh data marks every question unanswered with "N".
        /// </summary>
        private KM1Data()
        {
            for (int i = 0; i < mAnswer.Length; i++)
                mAnswer[i] = "N";
        }
    }
}
