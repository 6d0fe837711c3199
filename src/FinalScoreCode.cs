using UnityEngine;
using System.Collections;

public class FinalScoreCode : MonoBehaviour
{
    /// <summary>
    /// Asks the server for the last scores of stringOfEmail. The answer "s1,s2,s3,s4,s5,s6,time"
    /// fills LastScrt1 to LastScrt6 and LastScrSpt; an answer that starts with "-" sets LastScrt1
    /// to -1, and a network error sets it to -2.
    /// </summary>
    public IEnumerator getLastScore()
    {
        WWWForm form = new WWWForm();
        form.AddField("email", pubvar.stringOfEmail);
        WWW www = new WWW(pubvar.getLastScoreURL, form);
        yield return www;
        if (www.error != null)
        {
            pubvar.LastScrt1 = -2;
        }
        else if (www.text.StartsWith("-"))
        {
            pubvar.LastScrt1 = -1;
        }
        else
        {
            string[] scores = www.text.Split(',');
            pubvar.LastScrt1 = int.Parse(scores[0]);
            pubvar.LastScrt2 = int.Parse(scores[1]);
            pubvar.LastScrt3 = int.Parse(scores[2]);
            pubvar.LastScrt4 = int.Parse(scores[3]);
            pubvar.LastScrt5 = int.Parse(scores[4]);
            pubvar.LastScrt6 = int.Parse(scores[5]);
            pubvar.LastScrSpt = scores[6];
        }
    }
}
