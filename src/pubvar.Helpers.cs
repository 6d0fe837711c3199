/*
 * Keeps the shared helpers of pubvar for a word quiz. Words are read from the "vocabulary" text
 * asset into mydic2, and the words of ticked levels are copied into mydic. Asked items and their
 * answers are kept in the mypick arrays. The drawing helpers render IMGUI labels for the current
 * item, its verdict and a running tally from shared state such as xitem, StrTable and mypick, and
 * they change the GUIStyle passed to them. Other helpers pick the next test scene from toggleTxt,
 * fix the level choice in RanktoggleTxt, build file paths per platform, make single-colour
 * textures, check e-mail text and format the user's name.
 */
using UnityEngine;
using System;
using System.Linq;
using System.IO;
public partial class pubvar {
    /// <summary>
    /// Word table kept as parallel arrays that share one slot index, so slot i of every array
    /// describes the same word. The constructor stores the passed arrays themselves, so each one
    /// must already be large enough for the highest slot that initMydic will fill.
    /// </summary>
    public struct dicwords
    {
        public int[] wid;
        /// <summary>
        /// Level of the word. initMydic uses it as an index into RanktoggleTxt, so every value in
        /// the word list must be a valid index there.
        /// </summary>
        public int[] rankx;
        public int[] ranky;
        public string[] engword;
        public string[] chnword;
        public string[] fn;
        public string[] avoiditems;
        public string[] preferitems;
        /// <summary>
        /// InitMyPick resets xused to false and xtxused to 0 for slots 1 to myint - 1;
        /// copyDict2Dict never copies these two.
        /// </summary>
        public bool[] xused;
        public int[] xtxused;
        public dicwords(int[] w1, int[] ran1, int[] ran2, string[] eng1, string[] chn1, string[] fn1, string[] avoid1, string[] pref1, bool[] ud1, int[] txud1)
        {
            wid = w1;
            rankx = ran1;
            ranky = ran2;
            engword = eng1;
            chnword = chn1;
            fn = fn1;
            avoiditems = avoid1;
            preferitems = pref1;
            xused = ud1;
            xtxused = txud1;
        }
    }
    /// <summary>
    /// Parallel arrays of asked items, made with 6 * mypicknum entries, so the arrays hold
    /// six blocks, and moveNxtPre adds xitembase to an item number to reach its block.
    /// </summary>
    public struct pickeditems
    {
        public int[] tx;
        public int[] pwid;
        /// <summary>
        /// moveNxtPre reads false as a wrong item, and that includes slots never answered, which
        /// InitMyPick leaves false.
        /// </summary>
        public bool[] rightwrong;
        /// <summary>
        /// null means no answer yet, and rightAndwrong draws nothing for such a slot.
        /// </summary>
        public string[] youranswer;
        public int[] myopt1num;
        public string[] myopt1;
        public int[] myopt2num;
        public string[] myopt2;
        public int[] myopt3num;
        public string[] myopt3;
        public int[] myopt4num;
        public string[] myopt4;
        public pickeditems(int[] t1, int[] pw1, bool[] rw1, string[] ya1, int[] op1n, string[] op1, int[] op2n, string[] op2, int[] op3n, string[] op3, int[] op4n, string[] op4)
        {
            tx = t1;
            pwid = pw1;
            rightwrong = rw1;
            youranswer = ya1;
            myopt1num = op1n;
            myopt1 = op1;
            myopt2num = op2n;
            myopt2 = op2;
            myopt3num = op3n;
            myopt3 = op3;
            myopt4num = op4n;
            myopt4 = op4;
        }
    }
    /// <summary>
    /// Copies seven fields of slot s of mydic2 into slot d of mydic; ranky, xused and xtxused at
    /// slot d keep what they held.
    /// </summary>
    void copyDict2Dict(int s, int d)
    {
        mydic.wid[d] = mydic2.wid[s];
        mydic.engword[d] = mydic2.engword[s];
        mydic.chnword[d] = mydic2.chnword[s];
        mydic.fn[d] = mydic2.fn[s];
        mydic.avoiditems[d] = mydic2.avoiditems[s];
        mydic.rankx[d] = mydic2.rankx[s];
        mydic.preferitems[d] = mydic2.preferitems[s];
    }
    /// <summary>
    /// Reads the word list, one word a line with n tab-separated fields (wid, rankx, engword,
    /// chnword, fn, avoiditems, preferitems), into mydic2 from slot 1; shorter lines are skipped.
    /// Then copies the words whose level rankx is ticked in RanktoggleTxt into mydic from slot 1,
    /// and sets myint to the slots in use, slot 0 included.
    /// </summary>
    public void initMydic(int n)
    {
        TextAsset vocabulary = (TextAsset)Resources.Load("vocabulary");
        int s = 0;
        // Splitting on '\n' and trimming '\r' reads files with either line ending; blank or short
        // lines fail the field count and take no slot.
        foreach (string line in vocabulary.text.Split('\n'))
        {
            string[] f = line.TrimEnd('\r').Split('\t');
            if (f.Length < n)
            {
                continue;
            }
            // s is raised before the first store, so slot 0 of mydic2 stays unused and s ends as
            // the number of stored words; int.Parse throws on a non-number in the first two
            // fields.
            s++;
            mydic2.wid[s] = int.Parse(f[0]);
            mydic2.rankx[s] = int.Parse(f[1]);
            mydic2.engword[s] = f[2];
            mydic2.chnword[s] = f[3];
            mydic2.fn[s] = f[4];
            mydic2.avoiditems[s] = f[5];
            mydic2.preferitems[s] = f[6];
        }
        int d = 0;
        // Example: three words with rankx 1, 2, 1 and only RanktoggleTxt[1] ticked fill mydic
        // slots 1 and 2 with the first and third word, and myint becomes 3.
        for (int x = 1; x <= s; x++)
        {
            if (RanktoggleTxt[mydic2.rankx[x]])
            {
                d++;
                copyDict2Dict(x, d);
            }
        }
        myint = d + 1;
    }
    /// <summary>
    /// Maps text length to a font size that shrinks in steps as the text grows, from 32 for under
    /// 30 characters down to 14 for 240 or more; null counts as short. Example: a 50-character
    /// string falls in the 43 to 69 band and gets 28.
    /// </summary>
    public static int dynamicfontsize(string xStr)
    {
        if (xStr == null) return 32;
        int length = xStr.Length;
        if (length < 30) return 32;
        else if (length >= 30 && length < 43) return 30;
        else if (length >= 43 && length < 70) return 28;
        else if (length >= 70 && length < 80) return 26;
        else if (length >= 80 && length < 110) return 24;
        else if (length >= 110 && length < 180) return 20;
        else if (length >= 180 && length < 240) return 16;
        else return 14;
    }
    /// <summary>
    /// Draws a footer row at y = 720 in the scaled layout with the stored e-mail, a name and an
    /// ON/OFF marker, both chosen by whether xmode is 2; in that mode the name is FullName(1),
    /// otherwise just myUserName. It overwrites alignment, size, wrap and rich text on the caller's
    /// style.
    /// </summary>
    public static void LowTitle2(GUIStyle guiStyle)
    {
        guiStyle.alignment = TextAnchor.MiddleLeft;
        guiStyle.fontSize = 18;
        guiStyle.wordWrap = true;
        guiStyle.richText = true;
        GUI.Label(new Rect(40, 720, 440, 20), "<color=white>Email:</color><color=yellow>" + stringOfEmail + "</color>", guiStyle);
        if (xmode == 2)
            GUI.Label(new Rect(460, 720, 300, 20), "<color=white>Name:</color><color=yellow>" + FullName(1) + "</color>", guiStyle);
        else
            GUI.Label(new Rect(460, 720, 300, 20), "<color=white>Name:</color><color=yellow>" + myUserName + "</color>", guiStyle);
        GUI.Label(new Rect(780, 720, 350, 20), "<color=white>Authentication Code:</color><color=yellow>" + (xmode == 2 ? "ON" : "OFF") + "</color>", guiStyle);
    }
    /// <summary>
    /// Draws the current item number xitem in blue between two StrTable texts, and sets the
    /// caller's style to size 36, top left.
    /// </summary>
    public static void TheXitem(int x, int y, GUIStyle guiStyle)//Item of the test
    {
        guiStyle.fontSize = 36;
        guiStyle.alignment = TextAnchor.UpperLeft;
        GUI.Label(new Rect(x, y, 250, 36), StrTable[45] + "<color=blue>" + xitem + "</color>" + StrTable[87], guiStyle);
    }
    /// <summary>
    /// Draws nothing until an answer is stored at itemNum. It leaves textColor set to mycolor6 on
    /// the passed style.
    /// </summary>
    public static void rightAndwrong(int x, int y, int testnum, int itemNum, GUIStyle guiStyle)//Answer True or False
    {
        string show;
        string youranswer;
        int defaultFontSize = 36;
        if (mypick.youranswer[itemNum] != null)
        {
            guiStyle.fontSize = defaultFontSize;
            guiStyle.wordWrap = true;
            guiStyle.alignment = TextAnchor.UpperLeft;
            guiStyle.richText = true;
            show = StrTable[47];
            if (mypick.rightwrong[itemNum])
            {
                show = show + "<color=blue>" + StrTable[48];
            }
            else
            {
                show = show + "<color=red>" + StrTable[49];
            }
            show = show + "</color>";
            // testnum 1 draws three rows: the verdict, the expected text xoopt1, and the given
            // answer with its first differing character marked. Any other testnum draws one row
            // with tx and the answer.
            if (testnum == 1)
            {
                GUI.Label(new Rect(x, y, defaultFontSize * 5, defaultFontSize), show, guiStyle);
                show = string.Empty;
                guiStyle.normal.textColor = mycolor6;
                // Both lower rows use the smaller of the two sizes from dynamicfontsize, so the
                // longer of xoopt1 and the answer sets the size; lengths 20 and 50 give 32 and 28,
                // so 28 is used, and the row's x offset grows with that size.
                guiStyle.fontSize = dynamicfontsize(mypick.youranswer[itemNum]) < dynamicfontsize(xoopt1) ? dynamicfontsize(mypick.youranswer[itemNum]) : dynamicfontsize(xoopt1);
                GUI.Label(new Rect(x + guiStyle.fontSize * 2, y + defaultFontSize + 10, baseW - (x + 40), guiStyle.fontSize), StrTable[50]
                    + "<color=blue>"
                    + xoopt1 + "</color>", guiStyle);
                show = StrTable[51];
                if (mypick.rightwrong[itemNum])
                {
                    show = show + "<color=blue>" + mypick.youranswer[itemNum] + "</color>";
                }
                else
                {
                    int z;
                    int xitemlen = 0;
                    int youitemlen = 0;
                    guiStyle.richText = true;
                    youranswer = mypick.youranswer[itemNum];
                    xitemlen = xoopt1.Length;
                    youitemlen = youranswer.Length;

                    // For a wrong answer the matching prefix is copied plain, and from the first
                    // differing character on the rest is red. Example: xoopt1 "apple" with answer
                    // "apply" stops z at 4, giving "appl<color=red>y" plus an empty Substring(5,
                    // 0) and the closing tag.
                    if (xitemlen == youitemlen)
                    {
                        for (z = 0; z < xitemlen; z++)
                        {
                            if (xoopt1[z] == youranswer[z])
                            {
                                show = show + youranswer[z];

                            }
                            else
                            {
                                show = show + "<color=red>" + youranswer[z];
                                break;
                            }
                        }
                        if (z < xitemlen)
                        {
                            show = show + youranswer.Substring(z + 1, xitemlen - z - 1) + "</color>";
                        }
                    }
                    // Answer shorter than xoopt1: only the answer's own length is compared, so an
                    // answer that matches the start of xoopt1 gets no red part.
                    if (xitemlen > youitemlen)
                    {
                        for (z = 0; z < youitemlen; z++)
                        {
                            if (xoopt1[z] == youranswer[z])
                            {
                                show = show + youranswer[z];

                            }
                            else
                            {
                                show = show + "<color=red>" + youranswer[z];
                                break;
                            }
                        }
                        if (z < youitemlen)
                        {
                            show = show + youranswer.Substring(z + 1, youitemlen - z - 1) + "</color>";
                        }
                    }
                    // Answer longer than xoopt1: after a full prefix match the extra characters
                    // are red, and when the first extra one is a space it is drawn as "@".
                    // Example: "cat" against the answer "cat s" gives "cat<color=red>@s</color>".
                    if (xitemlen < youitemlen)
                    {
                        for (z = 0; z < xitemlen; z++)
                        {
                            if (xoopt1[z] == youranswer[z])
                            {
                                show = show + youranswer[z];

                            }
                            else
                            {
                                show = show + "<color=red>" + youranswer[z];
                                break;
                            }
                        }
                        if (z < xitemlen)
                        {
                            show = show + youranswer.Substring(z + 1, youitemlen - z - 1) + "</color>";
                        }
                        else if (youranswer.Substring(z, 1) == " ")
                        {
                            show = show + "<color=red>@" + youranswer.Substring(z + 1, youitemlen - z - 1) + "</color>";
                        }
                        else
                        {
                            show = show + "<color=red>" + youranswer.Substring(z, youitemlen - z) + "</color>";
                        }
                    }
                }
                GUI.Label(new Rect(x, y + defaultFontSize * 2 + 20, baseW - (x + 40), guiStyle.fontSize), show, guiStyle);
                // Puts the size back to 36 so later labels drawn with this style start from the
                // default size.
                guiStyle.fontSize = defaultFontSize;

            }
            else
            {
                // The one-row form shows tx as the expected value next to the answer, which is
                // blue or red by rightwrong; show still begins with the verdict text built above.
                guiStyle.normal.textColor = mycolor6;
                show = show + StrTable[50] + "<color=blue>" + mypick.tx[itemNum] + "</color>";
                show = show + ", " + StrTable[51];
                if (mypick.rightwrong[itemNum])
                {
                    show = show + "<color=blue>";
                }
                else
                {
                    show = show + "<color=red>";
                }
                GUI.Label(new Rect(x, y, baseW, defaultFontSize), show + mypick.youranswer[itemNum] + "</color>"
                    , guiStyle);
            }
        }
    }
    /// <summary>
    /// Draws the tally line for test testnum: oxs[0, testnum] in blue, oxs[1, testnum] in red, then
    /// xitem, with StrTable texts between them; the label width follows myScreenW.
    /// </summary>
    public void showRightWrong(int x, int y, int testnum, GUIStyle guiStyle)
    {
        GUI.Label(new Rect(x, y, myScreenW - 5, 32), StrTable[37] + "<color=blue>" + oxs[0, testnum]
            + "</color>" + StrTable[38] + "<color=red>" + oxs[1, testnum] + "</color>" + StrTable[39] + "<color=blue>"
            + xitem + "</color>" + StrTable[40], guiStyle);
    }
    /// <summary>
    /// Chooses the label of the main button. While xEnd is false the label is StrTable[41]. After
    /// the test ends it is StrTable[42] if any of toggleTxt[testnum + 1] to toggleTxt[6] is ticked,
    /// and StrTable[43] otherwise; for example, testnum 3 with only toggleTxt[5] ticked gives
    /// StrTable[42]. Each call also draws the window through myDrawWin, and once the test has ended
    /// with MyMsgBox set it first shows StrTable[143] through myDrawWinMsg.
    /// </summary>
    public string CngBtnTxt(int testnum)
    {
        string xstr;

        if (!xEnd)//not over yet
        {
            xstr = StrTable[41];//Continue
        }
        else
        {
            if (testnum == 6)
            {
                xstr = StrTable[43];//Finish
            }
            else//testnum!=6
            {
                bool havenext = false;
                for (int y = testnum + 1; y <= 6; y++)
                {
                    if (toggleTxt[y])
                    {
                        havenext = true;
                        break;
                    }
                }
                if (havenext)
                {
                    xstr = StrTable[42];//Next Test
                }
                else
                {
                    xstr = StrTable[43];//Finish
                }

            }
            if (MyMsgBox)
            {
                myMsg = StrTable[143];
                myDrawWinMsg();
            }
        }
        myDrawWin();
        return xstr;
    }
    /// <summary>
    /// Loads a scene once the test has ended or MyYesBtn is set. The target is the first test after
    /// x that is ticked in toggleTxt, or FinalScoreScene when x is 6 or more or no later test is
    /// ticked. xx is indexed by test number; for example, x = 3 with toggleTxt[4] false and
    /// toggleTxt[5] true loads t5Scene.
    /// </summary>
    public void JmpNxtTstScn(int x, GUIStyle guiStyle2)
    {
        int z;
        string[] xx = {
                    "FinalScoreScene",	//0
					string.Empty,	//1
					"t2Scene",			//2
					"t3Scene",			//3
					"t4Scene",			//4
					"t5Scene",			//5
					"t6Scene"			//6
				};
        string xjmp = xx[0];
        if (xEnd || MyYesBtn)
        {
            if (x >= 6)
            {
                xjmp = xx[0];
            }
            else
            {
                for (z = (x + 1); z <= 6; z++)
                {
                    if (toggleTxt[z])
                    {
                        xjmp = xx[z];
                        break;
                    }
                }
            }
            // MyYesBtn is cleared before the load, so a later call jumps only if xEnd or MyYesBtn
            // is set again.
            MyYesBtn = false;
            Application.LoadLevel(xjmp);
        }
    }
    /// <summary>
    /// Acts only when toggleErrOnly is set, and moves xitem toward the nearest wrong item by
    /// reading rightwrong at y + xitembase. It leaves xitem one step short of that item, on the
    /// side the scroll comes from, so xitem + upORdown equals the item. When no wrong item is
    /// found, xitem moves one step back, so adding upORdown would return it to where it was.
    /// </summary>
    public void moveNxtPre(int upORdown, bool toggleErrOnly, int xitembase)
    {
        bool xx = false;
        if (toggleErrOnly)
        {
            if (upORdown == -1) // scroll up, chk pre
            {
                // Example: xitem 5, xitembase 10, rightwrong[14] true and rightwrong[13] false; y
                // = 4 is passed over, y = 3 matches, and xitem becomes 4.
                for (int y = (xitem - 1); y >= 1; y--)
                {
                    //mypick.rightwrong[y + xitembase] == false 表示 y錯誤
                    if (mypick.rightwrong[y + xitembase] == false)
                    {
                        xitem = y + 1;
                        xx = true;
                        break;
                    }
                }
                if (xx == false)
                {
                    xitem = xitem + 1;
                }
            }
            else // scroll down, chk next
            if (upORdown == 1)
            {
                // Scrolling down stops at numWdLearn, and the first wrong item y above xitem sets
                // xitem to y - 1.
                for (int y = (xitem + 1); y <= numWdLearn; y++)
                {
                    //mypick.rightwrong[y + xitembase] == false 表示 y錯誤
                    if (mypick.rightwrong[y + xitembase] == false)
                    {
                        xitem = y - 1; xx = true;
                        break;
                    }
                }
                if (xx == false)
                {
                    xitem = xitem - 1;
                }
            }
        }

    }
    /// <summary>
    /// Clears every slot of mypick in all blocks to zero, false and null, so every item reads as
    /// unanswered, then clears the usage marks of mydic slots below myint.
    /// </summary>
    public void InitMyPick()
    {
        for (int i = 0; i < mypick.tx.Length; i++)
        {
            mypick.tx[i] = 0;
            mypick.pwid[i] = 0;
            mypick.rightwrong[i] = false;
            mypick.youranswer[i] = null;
            mypick.myopt1num[i] = 0;
            mypick.myopt1[i] = null;
            mypick.myopt2num[i] = 0;
            mypick.myopt2[i] = null;
            mypick.myopt3num[i] = 0;
            mypick.myopt3[i] = null;
            mypick.myopt4num[i] = 0;
            mypick.myopt4[i] = null;
        }
        for (int x = 1; x < myint; x++)
        {
            mydic.xused[x] = false;
            mydic.xtxused[x] = 0;
        }
    }
    /// <summary>
    /// Builds a full path for filename in a folder chosen per platform. On iOS it drops the last
    /// five characters of dataPath, then its last folder, and adds Documents: a dataPath of
    /// "/x/App.app/Data" gives "/x/Documents/filename". On Android and macOS it uses the parent of
    /// persistentDataPath, and on other platforms the parent of dataPath.
    /// </summary>
    public string pathForDocumentsFile(string filename)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), filename);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string path = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            string path = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
        else
        {
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
    }
    //顏色製造function
    public Texture2D MakeTex(int width, int height, Color col)
    {
        // Fills a width by height block with one colour, and Apply uploads the pixels so the
        // texture can be drawn. Each call makes a new texture.
        Color[] pix = new Color[width * height];
        for (int i = 0; i < pix.Length; ++i)
        {
            pix[i] = col;
        }
        Texture2D result = new Texture2D(width, height);
        result.SetPixels(pix);
        result.Apply();
        return result;
    }
    //檢查輸入Email是否正確
    public bool chkEmail(string chkstr)
    {
        // Returns true when the text fails the checks and false when it passes. This first test
        // rejects empty text, spaces, a missing '@' or '.', a leading '@' or '.', a '.' next to
        // '@', a doubled '@' or '.', and a trailing '.'.
        if (chkstr == string.Empty || chkstr.Contains(" ") || !chkstr.Contains(".") || !chkstr.Contains("@")
           || chkstr.IndexOf("@") <= 0 || chkstr.IndexOf(".") <= 0 || chkstr.Contains(".@") || chkstr.Contains("@.")
            || chkstr.Contains("@@") || chkstr.Contains("..") || chkstr.Substring(chkstr.Length - 1, 1) == ".")
        {
            return true;
        }
        string[] testarray = chkstr.Split('@');
        if (testarray.Length > 2)
        {
            return true;
        }

        if (!testarray[1].Contains("."))
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Finds the highest ticked level from xNum down to 1, takes its grade and title, and ticks
    /// every lower level, so after the call the ticked levels run from 1 without gaps. Example:
    /// xNum 3 with only level 3 ticked ticks levels 1 and 2 and sets myGrade to GradeIDs[3]. With
    /// no level ticked it ticks level 1 and sets its grade, but leaves selectRankName as it was.
    /// </summary>
    public void RankSelection(int xNum)
    {
        int ranked = 0;
        for (int i = xNum; i > 0; i--)
        {
            if (RanktoggleTxt[i])
            {
                myGrade = GradeIDs[i];
                selectRankName = RanktestTitles[i];
                ranked = 1;
                for (int j = 1; j < i; j++)
                {
                    RanktoggleTxt[j] = true;
                }
                break;
            }
        }
        if (ranked == 0)
        {
            RanktoggleTxt[1] = true;
            myGrade = GradeIDs[1];
        }

    }
    /// <summary>
    /// Joins the English names in the order set by myNmFmt: "1" gives "LAST, FIRST", "2" gives
    /// "LAST FIRST", and "0" or any other value gives "FIRST LAST". Only this part is upper-cased;
    /// myUserName is then added after a line break when x is 1, and after a space otherwise.
    /// </summary>
    public static string FullName(int x)
    {
        string mytxt;
        switch (myNmFmt)
        {
            case "0":
                mytxt = myEngFirstNm + " " + myEngLastNm; //西式名字
                break;
            case "1":
                mytxt = myEngLastNm + ", " + myEngFirstNm; //亞式名字
                break;
            case "2":
                mytxt = myEngLastNm + " " + myEngFirstNm; //亞式名字
                break;
            default:
                mytxt = myEngFirstNm + " " + myEngLastNm; //西式名字
                break;
        }
        mytxt = mytxt.ToUpper();
        if (x == 1)
        {
            mytxt = mytxt + "\n" + myUserName;
        }
        else
        {
            mytxt = mytxt + " " + myUserName;
        }
        return mytxt;
    }

}
