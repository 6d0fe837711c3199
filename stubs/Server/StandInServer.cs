// Stand-in for the test's web server: an HttpListener on 127.0.0.1 that answers the paths the
// scripts post to, keeps what came in memory and prints each request.
// Usage: Server PORT [SCORES_FILE]   (scores file lines: email,score1,...,score6,time)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class StandInServer
{
    /// <summary>Every request taken: its path and its form fields.</summary>
    public readonly List<(string Path, NameValueCollection Fields)> Requests = new List<(string, NameValueCollection)>();

    readonly List<NameValueCollection> registrations = new List<NameValueCollection>();
    readonly HttpListener listener = new HttpListener();
    readonly string scoresFile;

    public StandInServer(int port, string scoresFile)
    {
        this.scoresFile = scoresFile;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() => listener.Close();

    void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string path = context.Request.Url.AbsolutePath;
            NameValueCollection fields = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
            string answer;
            lock (Requests)
            {
                answer = Answer(path, fields);
                Requests.Add((path, fields));
            }
            Console.WriteLine("server: " + path + " " + string.Join("&", fields.AllKeys.Select(k => k + "=" + fields[k])) + " -> " + (answer ?? "404"));
            context.Response.StatusCode = answer == null ? 404 : 200;
            byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    string Answer(string path, NameValueCollection fields)
    {
        switch (path)
        {
            case "/testing/regsave.php":
                if (registrations.Any(r => r["permit_ID"] == fields["permit_ID"] || r["xemail"] == fields["xemail"]))
                {
                    return "-1";
                }
                registrations.Add(fields);
                return "1";
            case "/testing/loginOnline.php":
            case "/testing/saveCertData.php":
            case "/testing/SetUserAgree.php":
                return "1";
            case "/testing/getLastScore.php":
                string last = scoresFile == null ? null
                    : File.ReadLines(scoresFile).LastOrDefault(l => l.Split(',')[0] == fields["email"]);
                return last == null ? "-1" : last.Substring(last.IndexOf(',') + 1);
            default:
                return null;
        }
    }

    static void Main(string[] args)
    {
        new StandInServer(int.Parse(args[0]), args.Length > 1 ? args[1] : null);
        Console.WriteLine("server stand-in listening on http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }
}
