/*
 * Runs a timed listen-and-answer round, with game state kept in static pubvar fields that other
 * scenes also use. Start clears this test's score column and asks helper.GenItems for an item;
 * when one exists, XPKtest stores it in pubvar.mypick, speaks it twice and plays the answer
 * prompts. OnGUI draws the board, and its O and X buttons call modifyoxs. modifyoxs stops every
 * running routine and either starts the next item or sets pubvar.xEnd. Update turns
 * pubvar.timeRemaining into the countdown prompt.
 */
using UnityEngine;
using System.Collections;

public class PKSceneCode : MonoBehaviour
{
	public Texture2D specIcon;
	public Texture2D p2Texture;
	public Texture2D t1Icon;
	
	public GUISkin testGUIskin;
	public Texture2D btnTexture;
	
	
	/// <summary>
	/// Instance used only to reach pubvar's instance methods (scaling, item generation, window
	/// drawing); shared data is reached through pubvar's static members.
	/// </summary>
	private pubvar helper = new pubvar();
	private HHFtimer myTimer = new HHFtimer();
	private string btnTxt;
	private string promptTxt;
	/// <summary>
	/// Fixed column of pubvar.oxs for this test, also written into mypick.tx for each item.
	/// </summary>
	private int testnum = 1;
	/// <summary>
	/// Run of consecutive O answers: O adds one, X sets it back to 0.
	/// </summary>
	private int ContNum;
	private GUIStyle guiStyle = new GUIStyle();
	private GUIStyle guiStyle2 = new GUIStyle();
	
	void Start()
	{
		pubvar.myScreenW = Screen.width;
		helper.AdjScale();
		
		pubvar.xitem = 0;
		
		pubvar.oxs[0, testnum] = 0;
    	pubvar.oxs[1, testnum] = 0;
		pubvar.oxs[2, testnum] = 0;
		pubvar.xEnd = false;
		
		// GenItems returning false means no item is started and no sound plays, though the timer
		// and flags below are still set.
		if (helper.GenItems(true, 1)) StartCoroutine(XPKtest());
		pubvar.timeRemaining = 18;
		pubvar.mypicknum = 2000;
		pubvar.MyMsgBox = true;
	}
	
	void OnApplicationQuit()
	{
		// Cancels the quit request in players that allow it, so a quit attempt does not close the
		// application while this scene runs.
		Application.CancelQuit();
	}
	
	void Update()
	{
		// The countdown text shows only for 0 < timeRemaining <= 11; after a reset to 18 the
		// prompt keeps its old text until the value drops to 11.
		if (pubvar.timeRemaining > 0 && pubvar.timeRemaining <= 11) promptTxt = pubvar.StrTable[149] + myTimer.timeStr(pubvar.timeRemaining);
	    if (pubvar.timeRemaining < 0.01) promptTxt = pubvar.StrTable[150];
	}
	
    void Awake()
    {
    }
    
	void OnGUI()
	{
		// Every Rect below is in base-layout units, scaled by pubvar.scale around
		// pubvar.pivotPoint.
		GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);
		GUI.skin = testGUIskin;
		GUI.DrawTexture(new Rect(0, 0, pubvar.baseW, pubvar.baseH), p2Texture);
		GUI.DrawTexture(new Rect(910, 70, 60, 60), specIcon);
		// guiStyle is reused and changed further down, so each label's look depends on the
		// settings made before it.
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 36;
		guiStyle.normal.textColor = pubvar.myBlue;
		GUI.Label(new Rect(240, 55, 550, 40), pubvar.myTitle + pubvar.StrTable[57] + "\n" + pubvar.myTitle2, guiStyle);
		GUI.DrawTexture(new Rect(280, 105, 40, 40), t1Icon);
		
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 64;
		GUI.Label(new Rect(0, 0, pubvar.baseW, 64), "[" + pubvar.StrTable[151] + pubvar.xoopt1.Length + "]", guiStyle);
		
		guiStyle.fontSize = 32;
		// Each press adds another AudioSource, so repeated presses can overlap playback.
		if (GUI.Button(new Rect(pubvar.baseW / 2 + 5, 640, pubvar.baseW / 2 - 5, 50), btnTexture))
		{
			StartCoroutine(PlaySingleSound(0));
		}
		
		guiStyle.wordWrap = true;
		guiStyle.normal.textColor = Color.red;
		guiStyle.fontSize = 64;
		GUI.Label(new Rect(0, 64, pubvar.baseW, 380), pubvar.xtarget, guiStyle);
		guiStyle.wordWrap = false;
		if (GUI.Button(new Rect(pubvar.baseW - 130, 5, 120, 40), pubvar.StrTable[140]))
		{
			helper.ResetAllmyWin(0);
		}
		
		guiStyle.fontSize = 48;
		guiStyle.normal.textColor = pubvar.mycolor6;
		GUI.Label(new Rect(0, 450, pubvar.baseW / 2, 50), promptTxt, guiStyle);
		
		// GUIStyle is a reference type, so these settings change the skin's own text-field style
		// rather than a copy.
		guiStyle2 = GUI.skin.textField;
		guiStyle2.fontSize = 60;
		guiStyle2.alignment = TextAnchor.MiddleLeft;
		Event e = Event.current;
		if ((e.type == EventType.keyDown) && (e.keyCode == KeyCode.F10))
        {
        	StartCoroutine(PlaySingleSound(0));
        }
        
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		guiStyle2.alignment = TextAnchor.MiddleCenter;
		if (GUI.Button(new Rect(pubvar.baseW / 2 + 5, 510, pubvar.baseW / 4 - 5, 50), "O" + pubvar.StrTable[54], guiStyle2))
		{
			promptTxt = "";
			ContNum++;
			pubvar.timeRemaining = 18;
			
			if (!pubvar.xEnd) modifyoxs();
		}
	    if (GUI.Button(new Rect(3 * pubvar.baseW / 4 + 5, 510, pubvar.baseW / 4 - 5, 50), "X" + pubvar.StrTable[54], guiStyle2))
		{
			promptTxt = "";
			ContNum = 0;
			pubvar.timeRemaining = 18;

			if (!pubvar.xEnd) modifyoxs();
		}
		// Reveal swaps the displayed target for xoopt1; it stays until XPKtest stores the next
		// item.
		if (GUI.Button(new Rect(5, 510, pubvar.baseW / 2 - 5, 50), pubvar.StrTable[144], guiStyle2))
		{
			promptTxt = pubvar.StrTable[145];
			pubvar.xtarget = pubvar.xoopt1;
		}
		GUI.Label(new Rect(pubvar.baseW / 2, 450, pubvar.baseW / 2, 50), pubvar.StrTable[146] + pubvar.xitem + pubvar.StrTable[40] + pubvar.StrTable[147] + ContNum + pubvar.StrTable[148], guiStyle);
		
		// Once xEnd is set, btnTxt is no longer refreshed and keeps its last text.
		if (!pubvar.xEnd) btnTxt = pubvar.StrTable[41];
		
		helper.myDrawWin();
		if (GUI.Button(new Rect(5, 640, pubvar.baseW / 2 - 5, 50), btnTxt, guiStyle2))
		{
			Application.LoadLevel("selecttestScene");
		}

		pubvar.LowTitle2(guiStyle);
	}
	
	/// <summary>
	/// Timeline from start: speak at 0s and 2s, answer prompt at 5s, countdown clip at 7s, stop
	/// clip at 19s.
	/// </summary>
	private IEnumerator XPKtest()
	{
		pubvar.xtarget = pubvar.mydic.chnword[pubvar.myoptions[0]];
		pubvar.xoopt1 = pubvar.mydic.engword[pubvar.myoptions[0]];
	    
	    pubvar.mypick.tx[pubvar.xitem] = testnum;
	    pubvar.mypick.pwid[pubvar.xitem] = pubvar.myoptions[0];
	    pubvar.mypick.myopt1num[pubvar.xitem] = pubvar.myoptions[1];
	    pubvar.mypick.myopt1[pubvar.xitem] = pubvar.xoopt1;
		
		helper.myCloseWin();
		
		StartCoroutine(PlaySingleSound(0));	// speak target 1st times
		yield return new WaitForSeconds(2);
		StartCoroutine(PlaySingleSound(0));	// speak target 2nd times
		yield return new WaitForSeconds(3);
		StartCoroutine(PlayOtherSound("plsAnswer"));	// PlaySounds
		promptTxt = pubvar.StrTable[149];
		yield return new WaitForSeconds(2);
		StartCoroutine(PlayOtherSound("countdownclock"));	// PlaySounds
		yield return new WaitForSeconds(12);
		StartCoroutine(PlayOtherSound("StopAnswering"));	// PlaySounds
		promptTxt = pubvar.StrTable[150];
	}
	
	private void modifyoxs()
	{
	    // Stops XPKtest and any sound routines, so a new item never overlaps the old timeline.
	    StopAllCoroutines();
	    foreach (AudioSource a in GetComponents<AudioSource>()) Destroy(a); // the stopped routines never reach their Destroy
	    if (helper.GenItems(true, 1))
		{
	    	StartCoroutine(XPKtest());
	    }
	    else
		{
	    	// After this, O and X presses only reset the counters and no longer generate items.
	    	pubvar.xEnd = true;
	    }
	}
	
    /// <summary>
    /// option indexes pubvar.myoptions, and that id selects the file name under Resources
    /// "voices/"; the routine waits one clip length, then removes its own source.
    /// </summary>
    private IEnumerator PlaySingleSound(int option)
    {
    	AudioSource yaudio = gameObject.AddComponent<AudioSource>();
		string soundFile = pubvar.mydic.fn[pubvar.myoptions[option]];
    	yaudio.clip = (AudioClip) Resources.Load("voices/" + soundFile);
		yaudio.Play();
		yield return new WaitForSeconds(yaudio.clip.length);
		Destroy(yaudio);
    }
    
    /// <summary>
    /// Same pattern as PlaySingleSound, but fnx is a full Resources path.
    /// </summary>
    private IEnumerator PlayOtherSound(string fnx)
    {
    	AudioSource yaudio = gameObject.AddComponent<AudioSource>();
    	yaudio.clip = (AudioClip) Resources.Load(fnx);
		yaudio.Play();
		yield return new WaitForSeconds(yaudio.clip.length);
		Destroy(yaudio);
    }
	
}
