using System.IO;
using RENTALIO;
using UnityEngine;
using Xunit;

namespace RENTALIO.Tests
{
    public class KM1Tests : World
    {
        const string S = UI + "KM1UI/Select/";
        const string Q = UI + "KM1UI/Question/";

        static Color ButtonColor(int r_button)
        {
            return Find(S + "Button" + r_button).GetComponent<UISprite>().color;
        }

        [Fact]
        public void TheListPagesFiftyButtonsAndColoursTheAnswers()
        {
            // mAnswer is 0-based while button labels are 1-based. Index 0 shows green, index 1
            // red, and unanswered ones white.
            KM1Data.GetInstance().mAnswer[0] = "B";
            KM1Data.GetInstance().mAnswer[1] = "A";
            Play("click " + UI + "StartUI/KM1");
            Assert.Equal("1", Label(S + "Button1"));
            Assert.Equal(Color.green, ButtonColor(1));
            Assert.Equal(Color.red, ButtonColor(2));
            Assert.Equal(Color.white, ButtonColor(3));
            Assert.False(Find(S + "Prev").activeSelf);
            Assert.True(Find(S + "Next").activeSelf);

            // Fifty buttons per page: 17 pages on, the first button reads 17 × 50 + 1 = 851.
            for (int i = 0; i < 17; i++)
                Play("click " + S + "Next");
            Assert.Equal("851", Label(S + "Button1"));
            // The last page holds only 44 buttons, up to question 894. Its remaining buttons are
            // blank and Next is hidden.
            Assert.Equal("894", Label(S + "Button44"));
            Assert.Equal("", Label(S + "Button45"));
            Assert.False(Find(S + "Next").activeSelf);

            Play("click " + S + "Prev");
            Assert.Equal("801", Label(S + "Button1"));
            Assert.True(Find(S + "Next").activeSelf);
        }

        [Fact]
        public void APickIsRecordedAfterASecondThenTheNextQuestionShows()
        {
            Play("click " + UI + "StartUI/KM1", "click " + S + "Button3");
            Assert.Equal("第3题", Label(Q + "Text"));
            Assert.Equal("3", Label(Q + "Index"));
            Assert.Equal("/894", Label(Q + "Count"));

            // The check mark shows at once, but mAnswer keeps "N" until a second has passed.
            Play("click " + Q + "D", "wait 0.5");
            Assert.True(Find(Q + "D/Check").GetComponent<UISprite>().enabled);
            Assert.Equal("N", KM1Data.GetInstance().mAnswer[2]);

            // At 1.1 seconds the pick is stored, question 4 shows and the check is cleared.
            Play("wait 0.6");
            Assert.Equal("D", KM1Data.GetInstance().mAnswer[2]);
            Assert.Equal("4", Label(Q + "Index"));
            Assert.False(Find(Q + "D/Check").GetComponent<UISprite>().enabled);

            Play("click " + Q + "Return");
            Assert.True(Find(S + "Button1").activeInHierarchy);
            Assert.False(Find(UI + "KM1UI/Question").activeSelf);
        }

        [Fact]
        public void TheLastQuestionGoesBackToTheList()
        {
            Play("click " + UI + "StartUI/KM1");
            for (int i = 0; i < 17; i++)
                Play("click " + S + "Next");
            // Question 894 is index 893. With no next question, the pick leads back to the list.
            Play("click " + S + "Button44", "click " + Q + "A", "wait 1.1");
            Assert.Equal("A", KM1Data.GetInstance().mAnswer[893]);
            Assert.True(Find(S + "Button44").activeInHierarchy);
        }

        [Fact]
        public void AnswersAreSavedToKm1BinAndLoadedAtTheNextStart()
        {
            string path = Path.Combine(Application.persistentDataPath, "km1.bin");
            Play("click " + UI + "StartUI/KM1", "click " + S + "Button3", "click " + Q + "D", "wait 1.1", "click " + Q + "Return");
            Assert.Contains("<string>D</string>", File.ReadAllText(path));
            // A pick followed by the return within the second is saved too.
            Play("click " + S + "Button5", "click " + Q + "B", "click " + Q + "Return", "wait 1.1");

            // Clearing the singleton forces the next GetInstance to read km1.bin.
            SetStatic(typeof(KM1Data), "instance", null);
            Assert.Equal("D", KM1Data.GetInstance().mAnswer[2]);
            Assert.Equal("B", KM1Data.GetInstance().mAnswer[4]);
            Assert.Equal(1, KM1Data.GetInstance().GetIsRight(2));

            // A km1.bin that can't be read is left closed.
            File.WriteAllText(path, "<KM1Data>");
            SetStatic(typeof(KM1Data), "instance", null);
            // A malformed km1.bin makes GetInstance throw.
            Assert.ThrowsAny<System.Exception>(() => KM1Data.GetInstance());
            // An exclusive open succeeds only if the failed read released the file.
            File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        }

        [Fact]
        public void GetIsRightTellsUnansweredRightWrongAndOutOfRange()
        {
            KM1Data data = KM1Data.GetInstance();
            data.mAnswer[3] = "A";
            data.mAnswer[4] = "A";
            // GetIsRight gives 0 for unanswered, 1 for right and -1 for wrong. Indices below 0 or
            // at QUESTION_MAX also give 0.
            Assert.Equal(0, data.GetIsRight(0));
            Assert.Equal(1, data.GetIsRight(3));
            Assert.Equal(-1, data.GetIsRight(4));
            Assert.Equal(0, data.GetIsRight(-1));
            Assert.Equal(0, data.GetIsRight(KM1Data.QUESTION_MAX));
        }

        [Fact]
        public void AnEmptyOptionIsIgnoredAndAPictureShowsOnlyWhereNamed()
        {
            // Question 10 names pic1 and shows it.
            Play("click " + UI + "StartUI/KM1", "click " + S + "Button10");
            Assert.Equal("pic1", Find(Q + "Image").GetComponent<UITexture>().mainTexture.name);

            // Option C is empty: clicking it records nothing and the question does not advance.
            Play("click " + Q + "C", "wait 1.1");
            Assert.False(Find(Q + "C/Check").GetComponent<UISprite>().enabled);
            Assert.Equal("N", KM1Data.GetInstance().mAnswer[9]);
            Assert.Equal("10", Label(Q + "Index"));

            Play("click " + Q + "A", "wait 1.1");
            // Question 11 names no picture, so the texture is cleared.
            Assert.Null(Find(Q + "Image").GetComponent<UITexture>().mainTexture);
        }
    }
}
