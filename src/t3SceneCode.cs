/*
 * Runs one timed round: the target's recording is played, and the player picks one of four options
 * taken from pubvar.mydic.chnword, by click or by number key. Start clears the shared counters in
 * pubvar and asks helper.GenItems for an item. X3test turns that item into button texts and a
 * record in pubvar.mypick. Each answer goes through modifyoxs, which scores it and then loads the
 * next item or ends the round. Update ends the round when the timer runs out, and the xEnd flag
 * keeps either path from firing twice.
 */
using UnityEngine;
using System.Collections;

public class t3SceneCode : MonoBehaviour {
	
	public Texture2D specIcon;
	public Texture2D p2Texture;
	public Texture2D t3Icon;
	public Texture2D btn2Texture;
	public GUISkin testGUIskin;
	
	public string stringOfKeyin;
	public Texture2D btnTexture;
	
	string btnTxt;
	pubvar helper = new pubvar ();
	HHFtimer myTimer = new HHFtimer();
	int testnum=3;
	/// <summary>
	/// Slot offset of this round in pubvar.mypick, read once when the component is created. With
	/// mypicknum 2 it is 2, so the first item (xitem 0) is stored at index 2.
	/// </summary>
	int xitembase = 2 * (pubvar.mypicknum - 1);  // 0 index

	GUIStyle guiStyle = new GUIStyle();	
	GUIStyle guiStyle2 = new GUIStyle();	
	GUIStyle guiStyle3 = new GUIStyle();	
	
	/// <summary>
	/// Column testnum of pubvar.oxs and xEnd are reset before GenItems runs. If GenItems returns
	/// false, X3test is skipped and the option texts are left unchanged.
	/// </summary>
	void Start () {
		pubvar.myScreenW = Screen.width;
		helper.AdjScale ();
		pubvar.xitem = 0;
		pubvar.oxs [0, testnum] = 0;
		pubvar.oxs [1, testnum] = 0;
		pubvar.oxs [2, testnum] = 0;
		pubvar.xEnd = false;
		if (helper.GenItems (false, testnum))
						X3test ();
		pubvar.timeRemaining = pubvar.timeLimit [testnum];
		pubvar.MyMsgBox = true;
	}
	/// <summary>
	/// Cancels each quit request, so the application stays open.
	/// </summary>
	void OnApplicationQuit() {
		Application.CancelQuit();
	}

	void Update() {
		if (pubvar.xEnd == false) {
					if (myTimer.TestXOver ()) {
							pubvar.xEnd = true;
							helper.EndofTestX (testnum);
					}
		}
	}
	
	void Awake() {

	}
	/// <summary>
	/// OnGUI runs for several events per frame. GUI.Button is true only on the click event and the
	/// key tests only on KeyDown, so one press answers once. guiStyle is changed between calls, so
	/// each label takes the settings set just above it.
	/// </summary>
	void OnGUI() {
		GUIUtility.ScaleAroundPivot (pubvar.scale, pubvar.pivotPoint);
		GUI.skin = testGUIskin;
		GUI.DrawTexture(new Rect(0, 0, pubvar.baseW, pubvar.baseH), p2Texture);
		GUI.DrawTexture (new Rect (910, 70, 60, 60), specIcon);

		guiStyle.richText = true;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 28;
		guiStyle.normal.textColor = pubvar.myBlue;
		GUI.Label (new Rect (250, 55, 600, 40), pubvar.myTitle + pubvar.StrTable[57] +"\n"+ pubvar.myTitle2, guiStyle);

		GUI.DrawTexture (new Rect (300, 105, 40, 40), t3Icon); 
		guiStyle.fontSize = 36;
		guiStyle.alignment = TextAnchor.MiddleLeft;
		GUI.Label (new Rect (350, 105, 550, 40), pubvar.testTitles [3], guiStyle);
		guiStyle.fontSize = 32;

		Event e = Event.current;
		if (GUI.Button (new Rect (100, 202, 300, 80), btnTexture) || (e.type == EventType.KeyDown && e.keyCode == KeyCode.F10)) {
			StartCoroutine (PlaySingleSound(0));
		}

		//question:
		guiStyle.alignment = TextAnchor.UpperLeft;
		guiStyle.normal.textColor = pubvar.mycolor2;
		GUI.Label(new Rect(40, 160, pubvar.baseW-200, 36), "Question:", guiStyle);

		// reset buttons
		guiStyle.normal.textColor = pubvar.mycolor6; //reg green
		if (GUI.Button (new Rect (pubvar.baseW - 100, 300, 60, 40), btn2Texture, testGUIskin.customStyles [1]) ) {
			helper.ResetAllmyWin(1);
		}
		if (GUI.Button(new Rect (pubvar.baseW - 100, 300 +1*45, 60, 40), btn2Texture, testGUIskin.customStyles[1])) {
			helper.ResetAllmyWin(2);
		}
		if (GUI.Button(new Rect (pubvar.baseW - 100, 300 +2*45, 60, 40), btn2Texture, testGUIskin.customStyles[1])) {
			helper.ResetAllmyWin(3);
		}
		if (GUI.Button(new Rect (pubvar.baseW - 100, 300 +3*45, 60, 40), btn2Texture, testGUIskin.customStyles[1])) {
			helper.ResetAllmyWin(4);
		}

		guiStyle.fontSize = 36;
		guiStyle.normal.textColor = pubvar.myBlue;
		
		// 1.  
		GUI.Label(new Rect(35,300 +0*45, 65, 40), "1.", guiStyle);
		// Keys 1 to 4 on the main row or the keypad answer like the matching button. Once xEnd is
		// set, answers are ignored.
		if (GUI.Button(new Rect(65, 300, pubvar.baseW-170, 40), pubvar.xoopt1, testGUIskin.customStyles[1]) || (e.type == EventType.KeyDown && (e.keyCode == KeyCode.Alpha1 || e.keyCode == KeyCode.Keypad1))) {
			if (pubvar.xEnd == false) {
				modifyoxs(testnum, 1, (pubvar.xoopt1) );
			}
		}
		
		GUI.Label(new Rect(35,300 +1*45, 65, 40), "2.", guiStyle);
		if (GUI.Button(new Rect(65, 300+ 1*45, pubvar.baseW-170, 40), pubvar.xoopt2, testGUIskin.customStyles[1]) || (e.type == EventType.KeyDown && (e.keyCode == KeyCode.Alpha2 || e.keyCode == KeyCode.Keypad2))) {
			if (pubvar.xEnd == false) {
				modifyoxs(testnum, 2, (pubvar.xoopt2) );
			}
		}
		
		GUI.Label(new Rect(35,300 +2*45, 65, 40), "3.", guiStyle);
		if (GUI.Button(new Rect(65, 300+ 2*45, pubvar.baseW-170, 40), pubvar.xoopt3, testGUIskin.customStyles[1]) || (e.type == EventType.KeyDown && (e.keyCode == KeyCode.Alpha3 || e.keyCode == KeyCode.Keypad3))) {
			if (pubvar.xEnd == false) {
				modifyoxs(testnum, 3, (pubvar.xoopt3) );
			}
		}
		
		GUI.Label(new Rect(35,300 +3*45, 65, 40), "4.", guiStyle);
		if (GUI.Button(new Rect(65, 300+ 3*45, pubvar.baseW-170, 40), pubvar.xoopt4, testGUIskin.customStyles[1]) || (e.type == EventType.KeyDown && (e.keyCode == KeyCode.Alpha4 || e.keyCode == KeyCode.Keypad4))) {
			if (pubvar.xEnd == false) {
				modifyoxs(testnum, 4, (pubvar.xoopt4) );
			}
		}
		
		guiStyle.fontSize=32;
		GUI.Label (new Rect (730, 160, 250, 32), pubvar.StrTable[1] + myTimer.timeStr(pubvar.timeRemaining), guiStyle);

		helper.showRightWrong (600, 500, testnum, guiStyle);
		
		//btm btns

		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		guiStyle2.alignment = TextAnchor.MiddleCenter;
		
		btnTxt = helper.CngBtnTxt (testnum);

		// Before the end, the first press raises MyYNdiag so the yes/no window is drawn below.
		// JmpNxtTstScn is called on every press.
		if (GUI.Button (new Rect (208, 625, 200, 50), btnTxt, guiStyle2) ) {
			if (!(pubvar.xEnd) && !(pubvar.MyYNdiag))
				pubvar.MyYNdiag = true;
			helper.JmpNxtTstScn(testnum, guiStyle2);
		}

		if (pubvar.xEnd == false && pubvar.MyYNdiag) {
			pubvar.myMsg = pubvar.StrTable[155];
			helper.myDrawYNWin();
		}
		if (pubvar.MyYesBtn) {
			helper.JmpNxtTstScn(testnum, guiStyle2);
		}
		pubvar.LowTitle2(guiStyle); // go last

	}// End OnGUI

		/// <summary>
		/// The target comes from engword at myoptions[0] and the four texts from chnword at
		/// myoptions[1] to [4]. These and myoptions[5] are stored at index xitem + xitembase.
		/// </summary>
		void X3test() {

		pubvar.xtarget = pubvar.mydic.engword [pubvar.myoptions [0]];
		
		pubvar.xoopt1 = pubvar.mydic.chnword [pubvar.myoptions [1]];
		pubvar.xoopt2 = pubvar.mydic.chnword [pubvar.myoptions [2]];
		pubvar.xoopt3 = pubvar.mydic.chnword [pubvar.myoptions [3]];
		pubvar.xoopt4 = pubvar.mydic.chnword [pubvar.myoptions [4]];

		int itemNum = pubvar.xitem + xitembase;
		pubvar.mypick.tx[itemNum] = pubvar.myoptions[5];
		pubvar.mypick.pwid[itemNum] = pubvar.myoptions[0];
		pubvar.mypick.myopt1num[itemNum] = pubvar.myoptions[1];
		pubvar.mypick.myopt1[itemNum] = pubvar.xoopt1;
		pubvar.mypick.myopt2num[itemNum] = pubvar.myoptions[2];
		pubvar.mypick.myopt2[itemNum] = pubvar.xoopt2;
		pubvar.mypick.myopt3num[itemNum] = pubvar.myoptions[3];
		pubvar.mypick.myopt3[itemNum] = pubvar.xoopt3;
		pubvar.mypick.myopt4num[itemNum] = pubvar.myoptions[4];
		pubvar.mypick.myopt4[itemNum] = pubvar.xoopt4;

		helper.myCloseWin ();
		StartCoroutine (PlaySingleSound(0));
	} // End X3test

	/// <summary>
	/// Option x1 is right when myoptions[x1] equals myoptions[0]. oxs[0,tt] counts right answers
	/// and oxs[1,tt] wrong ones. Example: with myoptions[0]=12 and myoptions[3]=12, pressing 3 adds
	/// one to oxs[0,tt] and stores true and "3". Running sounds are cut before the next item starts
	/// its own.
	/// </summary>
	void modifyoxs(int tt, int x1, string y1) {
		
		int itemNum = pubvar.xitem + xitembase;
		
		StopAllCoroutines();
		foreach (AudioSource a in GetComponents<AudioSource>()) Destroy(a); // the stopped routines never reach their Destroy
		if (pubvar.myoptions [0] == pubvar.myoptions [x1]) {
			pubvar.oxs [0,tt]++;
			pubvar.mypick.rightwrong[itemNum] = true; 
		} else {
			pubvar.oxs [1,tt]++;
			pubvar.mypick.rightwrong[itemNum] = false; 
		} 
		pubvar.mypick.youranswer[itemNum] = x1.ToString();	
		if (helper.GenItems(false, testnum)) {
			X3test ();		
		} else {
			pubvar.xEnd = true;
			helper.EndofTestX(tt);
		}
		
	} //end

	/// <summary>
	/// Each call adds its own AudioSource and loads the clip named by mydic.fn for
	/// myoptions[option] from Resources/voices. The source is removed once the clip's length has
	/// passed.
	/// </summary>
	IEnumerator PlaySingleSound(int option){
		AudioSource yaudio = gameObject.AddComponent<AudioSource>();
		string soundFile;
		soundFile = pubvar.mydic.fn[pubvar.myoptions[option]];
		yaudio.clip = (AudioClip)Resources.Load("voices/"+soundFile);
		yaudio.Play();
		
		yield return new WaitForSeconds(yaudio.clip.length);
		Destroy(yaudio);
	} // end play single sound
	
}
