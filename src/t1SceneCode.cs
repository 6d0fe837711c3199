/*
 * Runs a typed-answer quiz screen: it shows a word from pubvar.mydic.chnword and scores what the
 * user types against the engword at the same index. Start clears this test's counters and asks
 * helper.GenItems for an item, which X1test copies into shared pubvar fields. OnGUI redraws each
 * frame, and a submit calls modifyoxs. modifyoxs scores the answer, records it in pubvar.mypick at
 * slot xitem, then loads the next item or ends the test. Update ends the test when
 * myTimer.TestXOver reports true. Most state is static on pubvar, so other scenes read what this
 * one writes.
 */
using UnityEngine;
using System.Collections;

public class t1SceneCode : MonoBehaviour {
	
	public Texture2D	specIcon,p2Texture,t1Icon,btn2Texture;
	public GUISkin testGUIskin;
	public string stringOfKeyin;
	public Texture2D btnTexture;
	
	string btnTxt, answerAreaTxt;
	pubvar helper = new pubvar();
	HHFtimer myTimer = new HHFtimer();
	int testnum = 1;
	GUIStyle guiStyle = new GUIStyle();
	GUIStyle guiStyle2 = new GUIStyle();
	GUIStyle guiStyle4 = new GUIStyle();

	void Start () {
		pubvar.myScreenW = Screen.width;
		helper.AdjScale();
		pubvar.xitem = 0;
		// Row 0 of oxs counts right answers and row 1 wrong ones for this test column; row 2 is
		// only cleared here.
		pubvar.oxs[0,testnum]=0; pubvar.oxs[1,testnum]=0;pubvar.oxs[2,testnum]=0;
		pubvar.xEnd = false;
		if (helper.GenItems(false,testnum)){ //chinese to English
			X1test();
		}
		// The time limit for this test is loaded after the first item is set up.
		pubvar.timeRemaining = pubvar.timeLimit[testnum];
		pubvar.MyMsgBox = true;

		guiStyle4.normal.background = pubvar.aa1;
		guiStyle4.hover.background = pubvar.aa2;
		guiStyle4.active.background = pubvar.aa3;
	}

	void OnApplicationQuit(){
		// Each quit request is cancelled while this component is live.
		Application.CancelQuit();
	}
	
	void Update () {
		if (!pubvar.xEnd && myTimer.TestXOver ()) {
			pubvar.xEnd = true;
			helper.EndofTestX(testnum);
		}
	}

	void Awake(){
	}
	
	void OnGUI(){
		// Scaling is applied first, so every Rect below is in base coordinates (baseW by baseH).
		GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);
		GUI.skin = testGUIskin;
		GUI.DrawTexture (new Rect (0, 0, pubvar.baseW, pubvar.baseH), p2Texture);
		GUI.DrawTexture (new Rect (910, 70, 60, 60), specIcon);

		guiStyle.richText = true; guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 28;
		guiStyle.normal.textColor = pubvar.myBlue;	
		GUI.Label (new Rect (250, 55, 600, 40), pubvar.myTitle + pubvar.StrTable[57] +
		                      "\n" + pubvar.myTitle2, guiStyle);
		GUI.DrawTexture (new Rect (300, 105, 40, 40), t1Icon);
		guiStyle.fontSize = 36; guiStyle.alignment = TextAnchor.MiddleLeft;
		GUI.Label (new Rect (350, 105, 550, 40), pubvar.testTitles [testnum], guiStyle);
		
		guiStyle.fontSize = 22; guiStyle.richText = true;
		if (pubvar.xitem == 1){
			GUI.Label (new Rect (40, 450, 900, 100), pubvar.StrTable[158], guiStyle);
		}
		
		Event e = Event.current;
		// The button or F10 replays the voice clip for myoptions[0], the current target word.
		if (GUI.Button(new Rect(718, 625, 200, 50),btnTexture)
		    || e.type == EventType.KeyDown && e.keyCode == KeyCode.F10) {
			StartCoroutine(PlaySingleSound(0));
		}
		
		guiStyle.wordWrap = true;
		guiStyle.normal.textColor = pubvar.mycolor2;
		guiStyle.alignment = TextAnchor.UpperLeft;
		guiStyle.fontSize = 32;
		GUI.Label (new Rect (40, 160, pubvar.baseW-200, 36), "Question:", guiStyle);
		guiStyle.normal.textColor = pubvar.mycolor6;
		guiStyle.fontSize = pubvar.dynamicfontsize(pubvar.xtarget);
		GUI.Label (new Rect (40, 160+42, pubvar.baseW-200, 200), pubvar.xtarget, guiStyle);
		guiStyle.wordWrap = false; guiStyle.alignment = TextAnchor.MiddleLeft;
		
		if (GUI.Button (new Rect (pubvar.baseW-105, 160, 60, 40),btn2Texture,testGUIskin.customStyles[1])) {
			helper.ResetAllmyWin(0);
		}

		guiStyle.fontSize = 32;
		guiStyle.normal.textColor = pubvar.mycolor6;
		
		// Shows typed length against expected answer length; typing "app" for "apple" gives
		// StrTable[35] followed by "3/5)".
		answerAreaTxt = pubvar.StrTable [35] + stringOfKeyin.Length + "/" + pubvar.xoopt1.Length + ")";
		GUI.Label (new Rect (40, 160+170, pubvar.baseW, 32), answerAreaTxt, guiStyle);
		GUI.Label (new Rect (730, 160+170, 100, 32), pubvar.StrTable[1] +
		           myTimer.timeStr(pubvar.timeRemaining), guiStyle);

		// This takes the skin's textField style object itself, so the changes below alter that
		// style for every later user of the skin.
		guiStyle4 = GUI.skin.textField;
		guiStyle4.fontSize = 50; guiStyle4.alignment = TextAnchor.MiddleLeft;
		guiStyle4.hover.textColor = pubvar.mycolor6;
		if (stringOfKeyin == string.Empty){
			guiStyle4.normal.background = pubvar.aa1;
		}else {guiStyle4.normal.background = pubvar.aa2;}
		if (!pubvar.xEnd){
			stringOfKeyin = GUI.TextField (new Rect (30, 370, pubvar.baseW-60, 70), stringOfKeyin, guiStyle4);
			// Holding Control or Command on any event clears the input.
			if (Event.current.command || Event.current.control) {
				stringOfKeyin = string.Empty;
			}
		}
		
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		guiStyle2.alignment = TextAnchor.MiddleCenter;
		if (!pubvar.xEnd){
			if (GUI.Button (new Rect (412, 625, 200, 50), pubvar.StrTable[36], guiStyle2) || e.keyCode == KeyCode.Return) {
				// Empty input is not scored, but the field is still cleared.
				if (stringOfKeyin != string.Empty && !pubvar.xEnd){
					modifyoxs(testnum,1,stringOfKeyin);
				}
				stringOfKeyin = string.Empty;
			}
		}
		helper.showRightWrong (600, 550, testnum, guiStyle);
		btnTxt = helper.CngBtnTxt (testnum);
		if (GUI.Button (new Rect (106, 625, 200, 50), btnTxt, guiStyle2)) {
			// The first press while the test runs opens the yes/no dialog; JmpNxtTstScn is called
			// in either case.
			if (!pubvar.xEnd && !pubvar.MyYNdiag){
				pubvar.MyYNdiag = true;
			}
			helper.JmpNxtTstScn (testnum, guiStyle2);
		}
		
		if (!pubvar.xEnd && pubvar.MyYNdiag){
			pubvar.myMsg = pubvar.StrTable [155];
			helper.myDrawYNWin();
		}
		// When MyYesBtn is set, the jump is retried every frame, not only on a button press.
		if (pubvar.MyYesBtn){
			helper.JmpNxtTstScn (testnum, guiStyle2);
		}
		pubvar.LowTitle2(guiStyle);
	}
	
	void X1test(){
		// The prompt and the expected answer come from the same dictionary index, myoptions[0].
		pubvar.xtarget = pubvar.mydic.chnword [pubvar.myoptions [0]];
		pubvar.xoopt1 = pubvar.mydic.engword [pubvar.myoptions [0]];
		pubvar.mypick.tx[pubvar.xitem]=testnum;
		pubvar.mypick.pwid[pubvar.xitem]=pubvar.myoptions[0];
		pubvar.mypick.myopt1num [pubvar.xitem] = pubvar.myoptions [1];
		pubvar.mypick.myopt1 [pubvar.xitem] = pubvar.xoopt1;
		helper.myCloseWin ();
	}
	
	void modifyoxs(int tt, int x1, string y1){
		StopAllCoroutines();
		foreach (AudioSource a in GetComponents<AudioSource>()) Destroy(a); // the stopped routines never reach their Destroy
		// Exact, case-sensitive string match: "Apple" typed for "apple" counts as wrong.
		if (pubvar.mydic.engword[pubvar.myoptions[0]] == y1){
			pubvar.oxs[0,tt]++;
			pubvar.mypick.rightwrong[pubvar.xitem]=true;
		}else {pubvar.oxs[1,tt]++;pubvar.mypick.rightwrong[pubvar.xitem] = false;}
		
		// The raw typed text is stored whether right or wrong.
		pubvar.mypick.youranswer[pubvar.xitem]=y1;
		
		// xEnd is set before EndofTestX so the Update timer path cannot end the test a second
		// time.
		if (helper.GenItems(false,testnum)){ //chinese to English
			X1test();
		}else{
			pubvar.xEnd = true;
			helper.EndofTestX(tt);
		}
	}

	private IEnumerator PlaySingleSound(int option) {
		// Each call adds a new AudioSource, so repeated presses overlap. The clip is loaded from
		// Resources/voices/ using the fn entry for the chosen option. The source is removed after
		// the clip's length has passed.
		AudioSource yaudio = gameObject.AddComponent<AudioSource>();
		string soundFile = pubvar.mydic.fn [pubvar.myoptions [option]];
		yaudio.clip = (AudioClip)Resources.Load ("voices/" + soundFile);
		yaudio.Play();
		yield return new WaitForSeconds (yaudio.clip.length);
		Destroy(yaudio);
	}

}
