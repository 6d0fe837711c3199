using UnityEngine;
public class selecttest : MonoBehaviour {
	
	public GUISkin testGUIskin;
	public Texture2D specIcon;
	public Texture2D p2Texture;
	
	pubvar helper=new pubvar();
	
    GUIStyle guiStyle = new GUIStyle();
    GUIStyle guiSty2 = new GUIStyle();
    GUIStyle guiSty3 = new GUIStyle();
    GUIStyle guiSty4 = new GUIStyle();
	
	/// <summary>
	/// Position 0 is a filler, so that characters 1 to 6 line up with test numbers 1 to 6.
	/// </summary>
	string mytstopts="x111111";
	
	// Use this for initialization
	void Start () {
		pubvar.myScreenW=Screen.width;
        helper.AdjScale();
        StartCoroutine(helper.LoginOnline(pubvar.numOnLine.ToString()));
		// Zeroes rows 0 to 2 of oxs for columns 0 to 6, with one column per test number.
		for(int i=0;i<=6;i++)
		{
			pubvar.oxs[0,i]=0;
			pubvar.oxs[1,i]=0;
			pubvar.oxs[2,i]=0;
		}
		helper.InitMyPick();
		mytstopts="x111111";
		if(mytstopts.Length<6)
		{mytstopts="x111111";}
		determineOpts();
	}
    /// <summary>
    /// Application.CancelQuit asks Unity to cancel each quit request made while this screen is
    /// loaded.
    /// </summary>
    void OnApplicationQuit()
    {
        Application.CancelQuit();
    }
	// Update is called once per frame
	void Update () {

	}
	void Awake()
	{
	}
	void OnGUI() 
	{
		// Everything below is laid out in fixed coordinates and scaled by pubvar.scale around
		// pubvar.pivotPoint.
		GUIUtility.ScaleAroundPivot( pubvar.scale, pubvar.pivotPoint );
		GUI.skin=testGUIskin;
        GUI.DrawTexture(new Rect(0, 0, pubvar.baseW, pubvar.baseH), p2Texture);
        GUI.DrawTexture(new Rect(910, 70, 60, 60), specIcon);
		guiStyle.alignment = TextAnchor.MiddleCenter;
        guiStyle.fontSize = 28;
        guiStyle.wordWrap = false;
        guiStyle.normal.textColor = pubvar.myBlue;
        GUI.Label(new Rect(250, 55, 600, 40), pubvar.myTitle+pubvar.StrTable[57]+"\n"+pubvar.myTitle2 , guiStyle);
		guiStyle.alignment = TextAnchor.MiddleLeft;
		guiStyle.fontSize = 36;
		GUI.Label(new Rect(450, 105, 550, 40),pubvar.StrTable[31] , guiStyle);
		// guiSty2 and guiSty3 refer to the skin's own toggle and button styles, so the sizes and
		// colours set here change those skin styles.
		guiSty2=GUI.skin.toggle;
		guiSty2.fontSize = 48;
        guiSty2.normal.textColor = pubvar.myBlue;
        guiSty2.hover.textColor = pubvar.mycolor6;
		guiSty3=GUI.skin.button;
		guiSty3.fontSize = 32;
		guiSty4.alignment=TextAnchor.MiddleLeft;
		guiSty4.fontSize = 28;
		guiSty4.wordWrap=false;
		guiSty4.normal.textColor = pubvar.myBlue;
        if (pubvar.PKAuth != "p")
        {
            GUI.Label(new Rect(55, 165, 300, 40), pubvar.StrTable[195], guiSty4);
            GUI.Label(new Rect(380, 165, 300, 40), pubvar.StrTable[196], guiSty4);
            pubvar.toggleTxt[1] = GUI.Toggle(new Rect(470, 215, 40, 40), pubvar.toggleTxt[1], pubvar.testTitles[1], testGUIskin.customStyles[0]);
            pubvar.toggleTxt[2] = GUI.Toggle(new Rect(470, 278, 40, 40), pubvar.toggleTxt[2], pubvar.testTitles[2], testGUIskin.customStyles[0]);
            pubvar.toggleTxt[3] = GUI.Toggle(new Rect(470, 339, 40, 40), pubvar.toggleTxt[3], pubvar.testTitles[3], testGUIskin.customStyles[0]);
            pubvar.toggleTxt[4] = GUI.Toggle(new Rect(470, 400, 40, 40), pubvar.toggleTxt[4], pubvar.testTitles[4], testGUIskin.customStyles[0]);
            pubvar.toggleTxt[5] = GUI.Toggle(new Rect(470, 462, 40, 40), pubvar.toggleTxt[5], pubvar.testTitles[5], testGUIskin.customStyles[0]);
            pubvar.toggleTxt[6] = GUI.Toggle(new Rect(470, 524, 40, 40), pubvar.toggleTxt[6], pubvar.testTitles[6], testGUIskin.customStyles[0]);
            pubvar.RanktoggleTxt[1] = GUI.Toggle(new Rect(60, 210, 40, 40), pubvar.RanktoggleTxt[1], pubvar.RanktestTitles[1], testGUIskin.customStyles[0]);
            pubvar.RanktoggleTxt[2] = GUI.Toggle(new Rect(60, 270, 40, 40), pubvar.RanktoggleTxt[2], pubvar.RanktestTitles[2], testGUIskin.customStyles[0]);
            pubvar.RanktoggleTxt[3] = GUI.Toggle(new Rect(60, 330, 40, 40), pubvar.RanktoggleTxt[3], pubvar.RanktestTitles[3], testGUIskin.customStyles[0]);
            // Runs every frame after the level toggles, so unticking a level below the highest
            // ticked one is undone at once, and myGrade follows the highest ticked level.
            helper.RankSelection(3);
            if (GUI.Button(new Rect(208, 625, 200, 50), pubvar.StrTable[32], guiSty3))
            {
                // 7 is the least field count a word line needs to be read.
                helper.initMydic(7);
                JumpForward1();
            }//自選進入
        }
        else
        {
            if (GUI.Button(new Rect(pubvar.baseW / 4, 170, pubvar.baseW / 2, 50), pubvar.testTitles[0] + pubvar.StrTable[152], guiSty3))
            {
                helper.initMydic(7);
                Application.LoadLevel("PKScene");
            }//PK進入
        }
		if(GUI.Button(new Rect(616, 625, 200, 50), pubvar.StrTable[33], guiSty3))
		{
            PlayerPrefs.SetString("tstopts", OutOpts());
            Application.LoadLevel("CopyrightScene");

		}
		pubvar.LowTitle2(guiStyle);
	}
	
	/// <summary>
	/// Needs at least seven characters in mytstopts. Each of positions 1 to 6 sets toggleTxt[i],
	/// and only '0' gives false.
	/// </summary>
	void determineOpts()
	{
		for(int i=1;i<=6;i++)
		{
			if(mytstopts[i]=='0')
			{
				pubvar.toggleTxt[i]=false;
			}
			else
			{
				pubvar.toggleTxt[i]=true;
			}
		}
	}
    /// <summary>
    /// Inverse of determineOpts; for example, tests 1 and 4 ticked give "x100100".
    /// </summary>
    string OutOpts()
    {
        string xopts = "x";
        for (int i = 1; i <= 6; i++)
        {
            if (!pubvar.toggleTxt[i])
            {
                xopts=xopts+"0";
            }
            else
            {
                xopts=xopts+"1";
            }
        }
        return xopts;
    }
    /// <summary>
    /// Opens the lowest-numbered ticked test; with no test ticked no scene loads, though the
    /// options are still saved.
    /// </summary>
    void JumpForward1()
    {
        PlayerPrefs.SetString("tstopts", OutOpts());
        if (pubvar.toggleTxt[1])
        {
            Application.LoadLevel("t1Scene");
        }
        else if (pubvar.toggleTxt[2])
        {
            Application.LoadLevel("t2Scene");
        }
        else if (pubvar.toggleTxt[3])
        {
            Application.LoadLevel("t3Scene");
        }
        else if (pubvar.toggleTxt[4])
        {
            Application.LoadLevel("t4Scene");
        }
        else if (pubvar.toggleTxt[5])
        {
            Application.LoadLevel("t5Scene");
        }
        else if (pubvar.toggleTxt[6])
        {
            Application.LoadLevel("t6Scene");
        }
    }

}
