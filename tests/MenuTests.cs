/*
 * Works the test menu through Play.Tick, which loads the menu and unticks the tests not named,
 * then checks which scene opens, which word list is loaded and what is saved. The PK case sets
 * PKAuth after loading and draws one more frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void OkOpensTheFirstTickedTestWithTheTickedLevelsWords()
    {
        Play.Tick(2);
        // Play.Load sets all six RanktoggleTxt entries true, so this click unticks entry 3, and
        // only that one.
        Play.Click(pubvar.RanktestTitles[3]);
        Assert.Equal("[ ]", Host.Controls[Host.Find(pubvar.RanktestTitles[3])].State);
        Assert.Equal("[x]", Host.Controls[Host.Find(pubvar.RanktestTitles[1])].State);
        Assert.Equal("[x]", Host.Controls[Host.Find(pubvar.RanktestTitles[2])].State);
        Play.Click(pubvar.StrTable[32]);
        Assert.Equal("t2Scene", Host.Scene);
        // Each vocabulary line is tab-separated; rows whose field 1 is "3" (the unticked entry)
        // are left out, and field 2 is the word.
        string[] words = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "vocabulary.txt"))
            .Select(l => l.Split('\t')).Where(f => f[1] != "3").Select(f => f[2]).ToArray();
        // engword holds the words from index 1, and myint - 1 of them are loaded.
        Assert.Equal(words, pubvar.mydic.engword.Skip(1).Take(pubvar.myint - 1));
    }

    [Fact]
    public void NothingTickedStaysOnTheMenu()
    {
        // With no arguments, all six tests are unticked.
        Play.Tick();
        Play.Click(pubvar.StrTable[32]);
        Assert.Equal("selecttestScene", Host.Scene);
    }

    [Fact]
    public void ExitSavesTheChoices()
    {
        Play.Tick(2, 3, 4, 5, 6);
        Play.Click(pubvar.StrTable[33]);
        // Only test 1 is unticked, so its place in the saved string is "0" and tests 2 to 6 are
        // "1".
        Assert.Equal("x011111", PlayerPrefs.GetString("tstopts"));
        Assert.Equal("CopyrightScene", Host.Scene);
    }

    [Fact]
    public void PkAccountSeesOnlyThePkEntry()
    {
        Play.Load("selecttestScene");
        pubvar.PKAuth = "p";
        Play.Frame();
        string pk = pubvar.testTitles[0] + pubvar.StrTable[152];
        // The PK menu draws exactly these two controls, in this order.
        Assert.Equal(new[] { pk, pubvar.StrTable[33] }, Host.Controls.Select(c => c.Caption));
        Play.Click(pk);
        Assert.Equal("PKScene", Host.Scene);
        pubvar.mypicknum = 101;
    }
}
