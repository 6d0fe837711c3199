/*
 * Runs the scenes that talk to the server against StandInServer, which serves a temporary scores
 * file on a free loopback port. xUnit builds a new instance for each test, so each test gets its
 * own server, file and SERVER_BASE. Dispose points SERVER_BASE back at the closed port, so later
 * tests reach no server.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

public class ServerSceneTests : IDisposable
{
    readonly string scores = Path.GetTempFileName();
    readonly StandInServer server;

    public ServerSceneTests()
    {
        // Each row is an email, six scores and a time; ann has two rows, and the confirmation test
        // expects the later one.
        File.WriteAllLines(scores, new[] { "ann@mail.com,10,20,30,40,50,60,00:10:00", "bob@mail.com,1,2,3,4,5,6,00:01:00", "ann@mail.com,90,91,92,93,94,95,00:30:00" });
        server = Play.Serve(scores);
        pubvar.stringOfEmail = "ann@mail.com";
    }

    public void Dispose()
    {
        server.Stop();
        Environment.SetEnvironmentVariable("SERVER_BASE", Play.NoServer);
        File.Delete(scores);
    }

    /// <summary>
    /// Returns the email sent in each request to this path, in order, taken from "email" or, when
    /// that is null, "xemail".
    /// </summary>
    string[] Posted(string path) => server.Requests.Where(r => r.Path == "/testing/" + path).Select(r => r.Fields["email"] ?? r.Fields["xemail"]).ToArray();

    [Fact]
    public void MenuReportsTheUserOnline()
    {
        Play.Load("selecttestScene");
        Assert.Equal(new[] { "ann@mail.com" }, Posted("loginOnline.php"));
    }

    static void Register(string phone, string email, string password, string name)
    {
        // The four fields are filled in the order they are drawn, then the form is sent.
        Play.Load("RegScene");
        Play.Type(0, phone);
        Play.Type(1, email);
        Play.Type(2, password);
        Play.Type(3, name);
        Play.Click(pubvar.StrTable[79]);
    }

    [Fact]
    public void RegistrationChecksEachFieldBeforeSending()
    {
        // Each bad field shows its own message, and nothing reaches the server.
        Register("09123", "ann@mail.com", "pw", "Ann");
        Assert.True(Play.Shows(pubvar.StrTable[73] + pubvar.StrTable[86]));
        Register("0912345678", "ann@mail.com", "pw", "");
        Assert.True(Play.Shows(pubvar.StrTable[76] + pubvar.StrTable[80]));
        Register("0912345678", "ann.mail.com", "pw", "Ann");
        Assert.True(Play.Shows(pubvar.StrTable[6]));
        Register("0912345678", "ann@mail.com", "", "Ann");
        Assert.True(Play.Shows(pubvar.StrTable[75] + pubvar.StrTable[80]));
        Assert.Empty(Posted("regsave.php"));
    }

    [Fact]
    public void RegistrationIsKeptOnce()
    {
        Register("0912345678", "ann@mail.com", "pw", "Ann");
        Assert.True(Play.Shows(pubvar.StrTable[81]));
        Register("0912345678", "other@mail.com", "pw", "Ann");
        Assert.True(Play.Shows(pubvar.StrTable[82]));
        Register("0987654321", "ann@mail.com", "pw", "Ann");
        Assert.True(Play.Shows(pubvar.StrTable[82]));
        // Both repeats are still posted, so the refusal comes from the server's reply, not from a
        // check in the scene.
        Assert.Equal(new[] { "ann@mail.com", "other@mail.com", "ann@mail.com" }, Posted("regsave.php"));
        server.Stop();
        Register("0911111111", "new@mail.com", "pw", "Ann");
        // With the server stopped, the scene shows StrTable[71] instead of a reply.
        Assert.True(Play.Shows(pubvar.StrTable[71]));
    }

    [Fact]
    public void AgreementPostsTheEmailOnceTicked()
    {
        Play.Load("UserAgree");
        // The OK button is not drawn until the box is ticked.
        Assert.Equal(-1, Host.Find(pubvar.StrTable[32]));
        Play.Click(pubvar.StrTable[188]);
        Play.Click(pubvar.StrTable[32]);
        Assert.Equal(new[] { "ann@mail.com" }, Posted("SetUserAgree.php"));
        Assert.Equal("selecttestScene", Host.Scene);
        Play.Load("UserAgree");
        // Play.Load resets xmode to 0, so it is set after the load; with 2, OK goes to
        // ConfirmScene instead.
        pubvar.xmode = 2;
        Play.Click(pubvar.StrTable[188]);
        Play.Click(pubvar.StrTable[32]);
        Assert.Equal("ConfirmScene", Host.Scene);
    }

    [Fact]
    public void ConfirmationShowsTheLastScoresAndBackClearsThem()
    {
        Play.Load("ReConfirm");
        Assert.True(Play.Shows(pubvar.StrTable[121] + "1=90, "));
        Assert.True(Play.Shows(pubvar.StrTable[121] + "6=95" + pubvar.StrTable[63] + "555, "));
        Assert.True(Play.Shows("00:30:00"));
        // The button for StrTable[0] is not drawn until both StrTable[181] and StrTable[184] are
        // clicked.
        Assert.Equal(-1, Host.Find(pubvar.StrTable[0]));
        pubvar.oxs[0, 1] = 7;
        Play.Click(pubvar.StrTable[181]);
        Play.Click(pubvar.StrTable[184]);
        Play.Click(pubvar.StrTable[0]);
        // Going back clears the stored scores in oxs.
        Assert.Equal(0, pubvar.oxs[0, 1]);
        Assert.Equal("selecttestScene", Host.Scene);
    }

    [Fact]
    public void ConfirmationSaysWhenThereIsNoScoreOrNoServer()
    {
        pubvar.stringOfEmail = "nobody@mail.com";
        Play.Load("ReConfirm");
        // An email with no score row shows StrTable[186]; with the server stopped, StrTable[15] is
        // shown instead.
        Assert.True(Play.Shows(pubvar.StrTable[186]));
        server.Stop();
        Play.Load("ReConfirm");
        Assert.True(Play.Shows(pubvar.StrTable[15]));
    }
}
