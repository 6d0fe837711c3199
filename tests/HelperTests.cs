/*
 * Calls pubvar helpers and canvasCode directly, with no scene loaded or frame run. Each test first
 * sets the static fields or the screen size that the helper reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HelperTests
{
    /// <summary>
    /// Only the instance helpers go through this object; the static ones are called on the type.
    /// </summary>
    readonly pubvar helper = new pubvar();

    [Theory]
    [InlineData(2048, 768, 1f)]
    [InlineData(768, 2048, 0f)]
    public void CanvasMatchesTheScreensLongerSide(int width, int height, float match)
    {
        // The screen size is static host state, so the finally block puts back the 1024 by 768
        // default.
        Host.SetScreen(width, height);
        try
        {
            var canvas = new GameObject();
            CanvasScaler scaler = canvas.AddComponent<CanvasScaler>();
            scaler.referenceResolution = new Vector2(1024, 768);
            canvas.AddComponent<canvasCode>();
            // The match is read right after AddComponent with no frame run: a 2048 by 768 screen
            // gives 1, a 768 by 2048 one gives 0.
            Assert.Equal(match, scaler.matchWidthOrHeight);
        }
        finally
        {
            Host.SetScreen(1024, 768);
        }
    }

    [Fact]
    public void EmailCheckSaysTrueForABadAddress()
    {
        Assert.False(helper.chkEmail("ann.lee@mail.com"));
        // The bad cases are: empty, a space, no dot, a dot just after "@", two dots, two "@", a
        // trailing dot, and nothing before "@".
        foreach (string bad in new[] { "", "ann @mail.com", "ann@mailcom", "ann@.mail.com", "ann@mail..com", "ann@b@mail.com", "ann@mail.com.", "@mail.com" })
        {
            Assert.True(helper.chkEmail(bad), bad);
        }
    }

    [Fact]
    public void DateFormats()
    {
        Assert.Equal("2019-12-13", helper.ChangeDateFormat("2019/12/13", "-"));
        Assert.Equal("2019/12/13", helper.ChangeDateFormat("2019-12-13", "/"));
        Assert.Equal("20191213", helper.ChangeDateFormat("2019-12-13", ""));
        // A "." separator gives an empty string, unlike "-", "/" and "".
        Assert.Equal("", helper.ChangeDateFormat("2019-12-13", "."));
    }

    [Fact]
    public void TimeShowsWhatIsLeftWhileRunningAndWhatWasUsedAfter()
    {
        pubvar.xEnd = false;
        pubvar.timeRemaining = 125.7f;
        // While xEnd is false, the time left is shown: 125.7 seconds becomes 02:05, with the
        // fraction dropped.
        Assert.Equal(pubvar.StrTable[1] + "02:05", helper.CalTimeStr(new HHFtimer(), 2));
        pubvar.xEnd = true;
        pubvar.oxs[2, 2] = 601;
        // Once xEnd is true, the used time is read from oxs[2, 2] instead: 601 seconds shows as
        // 10:01.
        Assert.Equal(pubvar.StrTable[2] + "10:01", helper.CalTimeStr(new HHFtimer(), 2));
    }

    [Fact]
    public void FullNameFormats()
    {
        pubvar.myEngFirstNm = "Ann";
        pubvar.myEngLastNm = "Lee";
        pubvar.myUserName = "李安";
        pubvar.myNmFmt = "0";
        // The English names come out upper-cased, and an unknown format, such as "x" below, falls
        // back to format "0".
        Assert.Equal("ANN LEE 李安", pubvar.FullName(0));
        pubvar.myNmFmt = "1";
        Assert.Equal("LEE, ANN\n李安", pubvar.FullName(1));
        pubvar.myNmFmt = "2";
        Assert.Equal("LEE ANN 李安", pubvar.FullName(0));
        pubvar.myNmFmt = "x";
        Assert.Equal("ANN LEE 李安", pubvar.FullName(0));
    }

    [Theory]
    [InlineData("apple", "apply", "appl<color=red>y</color>")]
    [InlineData("cat", "cat s", "cat<color=red>@s</color>")]
    [InlineData("cat", "cats", "cat<color=red>s</color>")]
    public void Test1AnswerShowsItsWrongPartInRed(string word, string answer, string shown)
    {
        pubvar.xoopt1 = word;
        // Slot 5 is the item that rightAndwrong is given as its fourth argument.
        pubvar.mypick.youranswer[5] = answer;
        pubvar.mypick.rightwrong[5] = false;
        Host.Labels.Clear();
        pubvar.rightAndwrong(40, 300, 1, 5, new GUIStyle());
        // Labels is cleared first, so index 2 is the third label drawn by this call.
        Assert.Equal(pubvar.StrTable[51] + shown, Host.Labels[2]);
    }
}
