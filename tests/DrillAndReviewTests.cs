/*
 * Drives the drill and review scenes through Play and Host, then checks the shared static pubvar
 * state, the labels drawn and the sounds recorded in Host.Played. Each test starts with Play.Load
 * or Play.StartTests, which put back the shared user state, so the tests do not depend on each
 * other's order, though they share statics and must not run in parallel. The review tests answer
 * all 100 items of a test first, then load that test's review scene and check which item it opens
 * at.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DrillAndReviewTests
{
    [Fact]
    public void PkDrillSpeaksTwiceAndCountsTheStreak()
    {
        Play.Load("selecttestScene");
        // Play.Load resets PKAuth to null, so it is set after the load, and the next Play.Frame is
        // what draws the menu with it.
        pubvar.PKAuth = "p";
        Play.Frame();
        Play.Click(pubvar.testTitles[0] + pubvar.StrTable[152]);
        try
        {
            string first = pubvar.xoopt1;
            Assert.True(Play.Shows(pubvar.mydic.chnword[pubvar.myoptions[0]]));
            // Play.Frame(2) is one two-second frame and then a zero-length one, so a coroutine
            // waiting up to two seconds resumes and the word's voice has played twice by now.
            Play.Frame(2);
            Assert.Equal(new[] { "voices/" + first, "voices/" + first }, Host.Played.TakeLast(2));
            // Only sounds after this count are checked below, so the first word's earlier prompts
            // don't count.
            int played = Host.Played.Count;
            Play.Click("O" + pubvar.StrTable[54]);
            Assert.NotEqual(first, pubvar.xoopt1);
            // After one right answer the label shows 2 and then 1 between table strings; the wrong
            // answer below brings the second number to 0.
            Assert.True(Play.Shows(pubvar.StrTable[146] + 2 + pubvar.StrTable[40] + pubvar.StrTable[147] + 1));
            // Six one-second steps give the new word's prompts time to run; only one new sound,
            // "plsAnswer", may be recorded in that span.
            for (int s = 0; s < 6; s++) Play.Frame(1);
            Assert.Single(Host.Played.Skip(played), "plsAnswer"); // the first word's prompts ended with it
            Play.Click("X" + pubvar.StrTable[54]);
            Assert.True(Play.Shows(pubvar.StrTable[147] + 0 + pubvar.StrTable[148]));
            Play.Click(pubvar.StrTable[144]);
            Assert.True(Play.Shows(pubvar.xoopt1));
            Play.Click(pubvar.StrTable[41]);
            Assert.Equal("selecttestScene", Host.Scene);
        }
        finally
        {
            // mypicknum is put back to the value Play.Load gives, because tests that never call
            // Play.Load still read the static.
            pubvar.mypicknum = 101;
        }
    }

    [Fact]
    public void Test1ReviewShowsOnlyTheWrongItems()
    {
        Play.StartTests(1);
        for (int i = 1; i <= 100; i++)
        {
            string word = pubvar.xoopt1;
            // Items 3 and 7 get their word with the last letter changed to "#"; every other item
            // gets the exact word.
            Play.Answer1(i == 3 || i == 7 ? word.Substring(0, word.Length - 1) + "#" : word);
        }
        Play.Load("anaT1Code");
        // The review opens at the first wrong item, 3, and shows the "#" that differs in red.
        Assert.True(Play.Shows(pubvar.StrTable[45] + "<color=blue>3</color>"));
        Assert.True(Play.Shows("<color=red>#</color>"));
        Play.Click(pubvar.StrTable[54]);
        Assert.True(Play.Shows(pubvar.StrTable[45] + "<color=blue>7</color>"));
        // pwid maps item 7 to a word id, and the review has put that id's engword into xoopt1.
        Assert.Equal(pubvar.mydic.engword[pubvar.mypick.pwid[7]], pubvar.xoopt1);
        Play.Click(pubvar.StrTable[52]);
        Assert.True(Play.Shows(pubvar.StrTable[45] + "<color=blue>3</color>"));
        Play.Click(pubvar.StrTable[0]);
        Assert.Equal("anasel", Host.Scene);
    }

    [Fact]
    public void Test2ReviewShowsTheOptionsAndBothNumbers()
    {
        Play.StartTests(2);
        string[] options = { pubvar.xoopt1, pubvar.xoopt2, pubvar.xoopt3, pubvar.xoopt4 };
        // WrongOption is myoptions[5] % 4 + 1, so a right option of 4 gives 1 and 2 gives 3; for
        // any right option from 1 to 4 the result is also in that range and different.
        int right = pubvar.myoptions[5], wrong = Play.WrongOption;
        // Only the first item is answered, and it is answered wrong.
        Play.Choose(wrong);
        Play.Load("anaT2Code");
        Assert.All(options, o => Assert.True(Play.Shows(o)));
        Assert.True(Play.Shows(pubvar.StrTable[50] + "<color=blue>" + right + "</color>, " + pubvar.StrTable[51] + "<color=red>" + wrong + "</color>"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    public void ReviewOfAllRightOrOnlyLastWrongOpensAtItsItem(int test)
    {
        foreach (bool lastWrong in new[] { false, true })
        {
            Play.StartTests(test);
            for (int i = 1; i <= 100; i++)
            {
                // With lastWrong, item 100 alone is wrong; otherwise all 100 are right.
                bool right = !lastWrong || i < 100;
                if (test == 1) Play.Answer1(right ? pubvar.xoopt1 : "#");
                else Play.Choose(right ? pubvar.myoptions[5] : Play.WrongOption);
            }
            pubvar.xtarget = pubvar.xoopt1 = string.Empty; // what an earlier screen may have left
            Play.Load("anaT" + test + "Code");
            // Items are numbered across tests, so test 3 runs from 201 to 300; the review opens at
            // the test's first item when all are right, else at item 100 of that test.
            int item = (test - 1) * 100 + (lastWrong ? 100 : 1);
            // For tests 1 and 5 the target comes from chnword; for the other tests it comes from
            // engword.
            Assert.Equal((test == 1 || test == 5 ? pubvar.mydic.chnword : pubvar.mydic.engword)[pubvar.mypick.pwid[item]], pubvar.xtarget);
            if (test > 1) Assert.Equal(pubvar.mypick.myopt1[item], pubvar.xoopt1);
        }
    }
}
