/*
 * Runs a four-choice quiz screen: it shows an English word from pubvar.mydic.engword and offers
 * four entries from chnword as numbered buttons. Start clears this test's counters and asks
 * helper.GenItems for an item, which X2test copies into shared pubvar fields. OnGUI draws the
 * prompt and choices each frame, and a click or a 1–4 key calls modifyoxs. modifyoxs scores the
 * choice and records it in pubvar.mypick, then loads the next item or ends the test. Update ends
 * the test when myTimer.TestXOver reports true. Records go to mypick slots offset by xitembase
 * rather than starting at zero.
 */
using UnityEngine;
using System.Collections;

public class t2SceneCode : MonoBehaviour {

	public Texture2D	specIcon,p2Texture,t2Icon,btn2Texture;
	public GUISkin testGUIskin;
	public string stringOfKeyin;
	public Texture2D btnTexture;

	string btnTxt;
	pubvar helper = new pubvar();
	HHFtimer myTimer = new HHFtimer();
	int testnum = 2;
	/// <summary>
	/// Read from the static mypicknum when the component is constructed. With mypicknum 21, item 0
	/// of this test is stored in slot 20.
	/// </summary>
	int xitembase = pubvar.mypicknum - 1;
	GUIStyle guiStyle = new GUIStyle();
	GUIStyle guiStyle2 = new GUIStyle();
	GUIStyle guiStyle3 = new GUIStyle();

	void Start () {
		pubvar.myScreenW = Screen.width;
		helper.AdjScale();
		pubvar.xitem = 0;
		// Row 0 of oxs counts right answers and row 1 wrong ones for this test column; row 2 is
		// only cleared here.
		pubvar.oxs[0,testnum]=0; pubvar.oxs[1,testnum]=0;pubvar.oxs[2,testnum]=0;
		pubvar.xEnd = false;
		if (helper.GenItems(false,testnum)){ //English to chinese
			X2test();
		}
		// The time limit for this test is loaded after the first item is set up.
		pubvar.timeRemaining = pubvar.timeLimit[testnum];
		pubvar.MyMsgBox = true;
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
		GUI.DrawTexture (new Rect (300, 105, 40, 40), t2Icon);
		guiStyle.fontSize = 36; guiStyle.alignment = TextAnchor.MiddleLeft;
		GUI.Label (new Rect (350, 105, 550, 40), pubvar.testTitles [testnum], guiStyle);

		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.wordWrap = true; guiStyle.fontSize = 32;

		Event e = Event.current;
		// The button or F10 replays the voice clip for myoptions[0], the target word.
		if (GUI.Button(new Rect(616, 625, 200, 50),btnTexture) 
		    || e.type == EventType.KeyDown && e.keyCode == KeyCode.F10) {
			StartCoroutine(PlaySingleSound(0));
		}
		guiStyle.alignment = TextAnchor.UpperLeft;
		guiStyle.normal.textColor = pubvar.mycolor2;
		GUI.Label (new Rect (40, 160, pubvar.baseW-200, 36), "Question:", guiStyle);
		guiStyle.normal.textColor = pubvar.mycolor6;
		guiStyle.fontSize = pubvar.dynamicfontsize(pubvar.xtarget);
		GUI.Label (new Rect (40, 200+2, pubvar.baseW-200, 100), pubvar.xtarget, guiStyle);
		// The five small buttons sit beside the prompt row and the four choice rows, passing 0 for
		// the prompt and 1–4 for the choices.
		if (GUI.Button (new Rect(pubvar.baseW-100, 200, 60, 40),btn2Texture,testGUIskin.customStyles[1])) {
			helper.ResetAllmyWin(0);
		}
		if (GUI.Button (new Rect(pubvar.baseW-100, 300, 60, 40),btn2Texture,testGUIskin.customStyles[1])) {
			helper.ResetAllmyWin(1);
		}
		if (GUI.Button (new Rect(pubvar.baseW-100, 345, 60, 40),btn2Texture,testGUIskin.customStyles[1])) {
			helper.ResetAllmyWin(2);
		}
		if (GUI.Button (new Rect(pubvar.baseW-100, 390, 60, 40),btn2Texture,testGUIskin.customStyles[1])) {
			helper.ResetAllmyWin(3);
		}
		if (GUI.Button (new Rect(pubvar.baseW-100, 435, 60, 40),btn2Texture,testGUIskin.customStyles[1])) {
			helper.ResetAllmyWin(4);
		}

		guiStyle3 = GUI.skin.button;
		guiStyle3.fontSize = 36; guiStyle3.alignment = TextAnchor.MiddleLeft;
		// Wrapping is switched off after the prompt, so the "1."–"4." labels stay on one line.
		guiStyle.wordWrap = false;
		GUI.Label (new Rect (35, 300, 65, 40),"1.", guiStyle);
		if (GUI.Button (new Rect (65, 300, pubvar.baseW-170, 40), pubvar.xoopt1, testGUIskin.customStyles[1])
		    || e.type == EventType.KeyDown && (e.keyCode == KeyCode.Alpha1 || e.keyCode == KeyCode.Keypad1)) {
			if (!pubvar.xEnd){
				modifyoxs(testnum,1,pubvar.xoopt1);
			}
		}
		GUI.Label (new Rect (35, 345, 65, 40),"2.", guiStyle);
		if (GUI.Button (new Rect (65, 345, pubvar.baseW-170, 40), pubvar.xoopt2, testGUIskin.customStyles[1])
		    || e.type == EventType.KeyDown && (e.keyCode == KeyCode.Alpha2 || e.keyCode == KeyCode.Keypad2)) {
			if (!pubvar.xEnd){
				modifyoxs(testnum,2,pubvar.xoopt2);
			}
		}
		GUI.Label (new Rect (35, 390, 65, 40),"3.", guiStyle);
		if (GUI.Button (new Rect (65, 390, pubvar.baseW-170, 40), pubvar.xoopt3, testGUIskin.customStyles[1])
		    || e.type == EventType.KeyDown && (e.keyCode == KeyCode.Alpha3 || e.keyCode == KeyCode.Keypad3)) {
			if (!pubvar.xEnd){
				modifyoxs(testnum,3,pubvar.xoopt3);
			}
		}
		GUI.Label (new Rect (35, 435, 65, 40),"4.", guiStyle);
		if (GUI.Button (new Rect (65, 435, pubvar.baseW-170, 40), pubvar.xoopt4, testGUIskin.customStyles[1])
		    || e.type == EventType.KeyDown && (e.keyCode == KeyCode.Alpha4 || e.keyCode == KeyCode.Keypad4)) {
			if (!pubvar.xEnd){
				modifyoxs(testnum,4,pubvar.xoopt4);
			}
		}
		
		GUI.Label (new Rect (730, 160, 250, 32), pubvar.StrTable[1] +
		           myTimer.timeStr(pubvar.timeRemaining), guiStyle);

		helper.showRightWrong (600, 500, testnum, guiStyle);
		btnTxt = helper.CngBtnTxt(testnum);
		
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		guiStyle2.alignment = TextAnchor.MiddleCenter;
		if (GUI.Button (new Rect (208, 625, 200, 50), btnTxt, guiStyle2)) {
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
	
	void X2test(){
		pubvar.xtarget = pubvar.mydic.engword [pubvar.myoptions [0]];
		// Choices 1–4 are the Chinese words for myoptions[1..4]; the correct one is whichever
		// index equals myoptions[0].
		pubvar.xoopt1 = pubvar.mydic.chnword [pubvar.myoptions[1]];
		pubvar.xoopt2 = pubvar.mydic.chnword [pubvar.myoptions[2]];
		pubvar.xoopt3 = pubvar.mydic.chnword [pubvar.myoptions[3]];
		pubvar.xoopt4 = pubvar.mydic.chnword [pubvar.myoptions[4]];
		int itemNum = pubvar.xitem + xitembase;
		// Unlike the typed test, tx is taken from myoptions[5], not from testnum.
		pubvar.mypick.tx[itemNum]=pubvar.myoptions[5];
		pubvar.mypick.pwid[itemNum]=pubvar.myoptions[0];
		pubvar.mypick.myopt1num [itemNum] = pubvar.myoptions [1];
		pubvar.mypick.myopt1 [itemNum] = pubvar.xoopt1;
		pubvar.mypick.myopt2num [itemNum] = pubvar.myoptions [2];
		pubvar.mypick.myopt2 [itemNum] = pubvar.xoopt2;
		pubvar.mypick.myopt3num [itemNum] = pubvar.myoptions [3];
		pubvar.mypick.myopt3 [itemNum] = pubvar.xoopt3;
		pubvar.mypick.myopt4num [itemNum] = pubvar.myoptions [4];
		pubvar.mypick.myopt4 [itemNum] = pubvar.xoopt4;
	}
	
	void modifyoxs(int tt, int x1, string y1){
		int itemNum = pubvar.xitem + xitembase;
		StopAllCoroutines();
		foreach (AudioSource a in GetComponents<AudioSource>()) Destroy(a); // the stopped routines never reach their Destroy
		// The answer is judged by dictionary index, not by text. With myoptions {7, 3, 7, 12, 5},
		// choosing 2 compares 7 with 7 and counts as right.
		if (pubvar.myoptions [0] == pubvar.myoptions [x1]) {
			pubvar.oxs [0, tt]++;
			pubvar.mypick.rightwrong [itemNum] = true;
		} else {
			pubvar.oxs [1, tt]++;
			pubvar.mypick.rightwrong[itemNum] = false;
		}
		
		// The chosen position is stored, so a pick of choice 2 is saved as "2".
		pubvar.mypick.youranswer[itemNum]=x1.ToString();
		
		// xEnd is set before EndofTestX so the Update timer path cannot end the test a second
		// time.
		if (helper.GenItems(false,testnum)){ //English to chinese
			X2test();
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
