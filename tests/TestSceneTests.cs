/*
 * Drives the test scenes end to end through the Play and Host helpers, then checks the shared
 * state in pubvar: the loaded scene, the voice clips played and how answers are tallied. Each test
 * starts a run of tests and feeds it keys, clicks, typed answers or chosen options. It then reads
 * oxs, which is indexed by row and by test number, with a right answer adding to row 0 and a wrong
 * one to row 1, and reads the per-question records in mypick.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TestSceneTests
{
    [Fact]
    public void Test1CountsTypedAnswersAndSpeaksTheWord()
    {
        Play.StartTests(1, 2);
        Assert.Equal("t1Scene", Host.Scene);
        Assert.True(Play.Shows(pubvar.mydic.chnword[pubvar.myoptions[0]]));
        string word = pubvar.xoopt1;
        Play.Key(KeyCode.F10);
        // F10 must replay the clip for the word that option 1 held before the key was pressed.
        Assert.Equal("voices/" + word, Host.Played.Last());
        Play.Answer1(word);
        Play.Answer1("zzz");
        Assert.Equal(new[] { 1, 1 }, new[] { pubvar.oxs[0, 1], pubvar.oxs[1, 1] });
        // Test 1's answer records start at index 1, so its first question is slot 1.
        Assert.True(pubvar.mypick.rightwrong[1]);
        Assert.Equal(word, pubvar.mypick.youranswer[1]);
        Assert.False(pubvar.mypick.rightwrong[2]);
        Assert.Equal("zzz", pubvar.mypick.youranswer[2]);
    }

    [Fact]
    public void Test1EndsAfter100AnswersAndMovesOn()
    {
        Play.StartTests(1, 3);
        for (int i = 0; i < 100; i++) Play.Answer1(pubvar.xoopt1);
        Assert.True(pubvar.xEnd);
        Assert.Equal(100, pubvar.oxs[0, 1]);
        // Slots 1 to 100 hold 100 distinct answers, so no word is asked twice in one run.
        Assert.Equal(100, pubvar.mypick.youranswer.Skip(1).Take(100).Distinct().Count());
        Assert.True(Play.Shows(pubvar.StrTable[143]));
        Play.Click(pubvar.StrTable[42]);
        Assert.Equal("t3Scene", Host.Scene);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    public void ChoiceTestCountsRightAndWrongAnswers(int test)
    {
        Play.StartTests(test);
        Assert.Equal("t" + test + "Scene", Host.Scene);
        // Each test owns a block of 100 answer slots: test 3 gives 201, covering slots 201 to 300.
        int first = test * 100 - 99;
        // myoptions[5] holds the 1-based number of the right option, so this choice counts as
        // right.
        Play.Choose(pubvar.myoptions[5]);
        int wrong = Play.WrongOption;
        Play.Choose(wrong);
        Assert.Equal(new[] { 1, 1 }, new[] { pubvar.oxs[0, test], pubvar.oxs[1, test] });
        Assert.True(pubvar.mypick.rightwrong[first]);
        Assert.False(pubvar.mypick.rightwrong[first + 1]);
        Assert.Equal(wrong.ToString(), pubvar.mypick.youranswer[first + 1]);
    }

    [Fact]
    public void ListeningTestsPlayTheWordAndTheFourRecordings()
    {
        Play.StartTests(3, 5);
        Assert.Equal("voices/" + pubvar.mydic.fn[pubvar.myoptions[0]], Host.Played.Last());
        Play.Click(pubvar.StrTable[41]);
        Play.Click(pubvar.StrTable[156]);
        Assert.Equal("t5Scene", Host.Scene);
        Play.Frame();
        // One frame after test 5 opens, the recordings for options 1 to 4 must play in that order.
        Assert.Equal(Enumerable.Range(1, 4).Select(i => "voices/" + pubvar.mydic.fn[pubvar.myoptions[i]]), Host.Played.TakeLast(4));
    }

    [Fact]
    public void TimeLimitEndsTheTestAndFinishOpensTheScores()
    {
        Play.StartTests(2);
        // Advancing 601 frames must end the test, with all 100 questions counted in row 1 and 600
        // in row 2.
        Play.Frame(10 * 60 + 1);
        Assert.True(Play.Shows(pubvar.StrTable[143]));
        Assert.Equal(100, pubvar.oxs[1, 2]);
        Assert.Equal(600, pubvar.oxs[2, 2]);
        Play.Click(pubvar.StrTable[43]);
        Assert.Equal("FinalScoreScene", Host.Scene);
    }

    [Fact]
    public void Test4OffersTheWordOnceAndThreeMisspellings()
    {
        Play.StartTests(4);
        bool phrase = false;
        while (!pubvar.xEnd)
        {
            string word = pubvar.xtarget;
            string[] options = { pubvar.xoopt1, pubvar.xoopt2, pubvar.xoopt3, pubvar.xoopt4 };
            Assert.Equal(word, options[pubvar.myoptions[5] - 1]);
            Assert.Single(options, word);
            Assert.Equal(4, options.Distinct().Count());
            if (word.Contains(" "))
            {
                phrase = true;
                string[] parts = word.Split(' ');
                // Only the longest word of a phrase may be misspelled, so every option must keep
                // the other words unchanged and in place.
                int longest = System.Array.IndexOf(parts, parts.OrderByDescending(p => p.Length).First());
                Assert.All(options, o => Assert.Equal(parts.Where((p, i) => i != longest), o.Trim().Split(' ').Where((p, i) => i != longest)));
            }
            Play.Choose(1);
        }
        // At least one phrase must appear, so the phrase check is exercised.
        Assert.True(phrase);
    }
}
