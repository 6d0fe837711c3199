/*
 * Runs a timed spelling round: the target word's recording is played and the player picks it among
 * four buttons, where each slot whose option differs from the target shows a misspelling of it
 * instead. Start clears the shared pubvar counters and gets an item from helper.GenItems. X4test
 * calls genfakewords, which rewrites single letters through faketable and chooses three variants,
 * then stores the item in pubvar.mypick. modifyoxs scores each answer and loads the next item or
 * ends the round, and Update ends it on timeout. For phrases only the longest word is altered,
 * through getLongestWord and addPrePost, which share rntstr and whichrnt.
 */
using UnityEngine;
using System.Collections;

public class t4SceneCode : MonoBehaviour {
	
	public Texture2D specIcon;
	
	public Texture2D p2Texture;
	public Texture2D t3Icon;
	public Texture2D btn2Texture;
	public GUISkin testGUIskin;
	
	public string stringOfKeyin;
	public Texture2D btnTexture;
	public bool xxflag ;
	
	string btnTxt;
	pubvar helper = new pubvar ();
	HHFtimer myTimer = new HHFtimer();
	int testnum=4;
	/// <summary>
	/// Slot offset of this round in pubvar.mypick, fixed when the component is created. With
	/// mypicknum 2 it is 3.
	/// </summary>
	int xitembase = 3 * (pubvar.mypicknum-1);  // 0 index
	
	GUIStyle guiStyle = new GUIStyle();
	GUIStyle guiStyle2 = new GUIStyle();
	GUIStyle guiStyle3 = new GUIStyle();

	/// <summary>
	/// Words of the current phrase, filled by getLongestWord. genfakewords appends a space to each
	/// word but the last, so addPrePost can join them back.
	/// </summary>
	public string[] rntstr;
	public int whichrnt;
	
	/// <summary>
	/// Row r holds the letter 'a'+r in column 0 and three substitutes in columns 1 to 3.
	/// genfakewords picks the row from the character minus 'a' or 'A'.
	/// </summary>
	public string[,] faketable = new string[,] 
	{{"a","e","i","o"},{"b","d","p","g"},{"c","k","ch","ci"},
		{"d","t","de","q"},{"e","a","i","ea"},{"f","v","e","h"},
		{"g","k","i","p"},{"h","f","p","n"},{"i","a","e","l"},
		{"j","l","i","g"},{"k","c","ch","e"},{"l","r","ll","rl"},
		{"m","n","mn","nm"},{"n","m","mn","nm"},{"o","u","d","oa"},
		{"p","b","ph","pr"},{"q","d","p","k"},{"r","l","er","e"},
		{"s","z","es","se"},{"t","d","b","te"},{"u","ue","ur","ir"},
		{"v","f","vr","ve"},{"w","u","wr","wh"},{"x","s","eks","aks"},
		{"y","i","j","ry"},{"z","s","zr","zl"}
	};
	/// <summary>
	/// Variants from up to three letters fill slots 0 to 8. Slot 9 stays empty unless the selection
	/// loop overwrites it.
	/// </summary>
	public string[] fakestr = new string[10] {string.Empty,string.Empty,
		string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
		string.Empty,string.Empty,string.Empty};
	public string[] selectedfakestr = new string[3] {string.Empty,string.Empty,
		string.Empty};
	
	void Start () {
		pubvar.myScreenW = Screen.width;
		helper.AdjScale ();
		
		pubvar.xitem = 0;
		pubvar.oxs [0, testnum] = 0;
		pubvar.oxs [1, testnum] = 0;
		pubvar.oxs [2, testnum] = 0;
		pubvar.xEnd = false;
		if (helper.GenItems (false,testnum))
			X4test ();
		pubvar.timeRemaining = pubvar.timeLimit [testnum];
		pubvar.MyMsgBox = true;
	}
	void OnApplicationQuit() {
		Application.CancelQuit();
	}


	void Update() {
		if (pubvar.xEnd == false) {
			if (myTimer.TestXOver()==true) {
				pubvar.xEnd = true;  //still ok if buttons are pushed at the same time, 1st is used
				helper.EndofTestX(testnum);
			} 
		}
	}
	
	void Awake() {
		
	}
	void OnGUI() {
		GUIUtility.ScaleAroundPivot (pubvar.scale, pubvar.pivotPoint);
		
		GUI.skin = testGUIskin;
		GUI.DrawTexture(new Rect(0, 0, pubvar.baseW, pubvar.baseH), p2Texture);
		GUI.DrawTexture (new Rect (910, 70, 60, 60), specIcon);
		
		guiStyle.richText = true;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 28;
		guiStyle.normal.textColor = pubvar.myBlue;
		GUI.Label (new Rect (250, 55, 600, 40), pubvar.myTitle + pubvar.StrTable[57] + "\n" + pubvar.myTitle2, guiStyle);
		
		GUI.DrawTexture (new Rect (300, 105, 40, 40), t3Icon);
		guiStyle.fontSize = 36;
		guiStyle.alignment = TextAnchor.MiddleLeft;
		GUI.Label (new Rect (350, 105, 550, 40), pubvar.testTitles[4], guiStyle);
		
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 32;
		Event e = Event.current;
		if (GUI.Button (new Rect (100, 202, 300, 80), btnTexture) || (e.type == EventType.KeyDown && e.keyCode == KeyCode.F10)) {
			StartCoroutine (PlaySingleSound(0));
		}
		
		//question:
		guiStyle.alignment = TextAnchor.UpperLeft;
		guiStyle.normal.textColor = pubvar.mycolor2;
		GUI.Label(new Rect(40, 160, pubvar.baseW-200, 36), "Question:", guiStyle);

		guiStyle.normal.textColor = pubvar.mycolor6; //reg green
		
		// reset buttons
		if (GUI.Button (new Rect (pubvar.baseW - 100, 300, 60, 40), btn2Texture, testGUIskin.customStyles [1]) ) {
			helper.ResetAllmyWin(1);
		}
		if (GUI.Button(new Rect (pubvar.baseW - 100, 300 + 1*45, 60, 40), btn2Texture, testGUIskin.customStyles[1])) {
			helper.ResetAllmyWin(2);
		}
		if (GUI.Button(new Rect (pubvar.baseW - 100, 300 + 2*45, 60, 40), btn2Texture, testGUIskin.customStyles[1])) {
			helper.ResetAllmyWin(3);
		}
		if (GUI.Button(new Rect (pubvar.baseW - 100, 300 + 3*45, 60, 40), btn2Texture, testGUIskin.customStyles[1])) {
			helper.ResetAllmyWin(4);
		}
		
		guiStyle.fontSize = 36;
		
		// 1. 
		GUI.Label(new Rect(35,300 +0*45, 65, 40), "1.", guiStyle);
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
		
		helper.showRightWrong (600, 500,testnum, guiStyle);
		
		//btm btns
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		guiStyle2.alignment = TextAnchor.MiddleCenter;
		
		btnTxt = helper.CngBtnTxt (testnum);
		// Before the end, the first press raises MyYNdiag to show the yes/no window. JmpNxtTstScn
		// is called on every press.
		if (GUI.Button (new Rect (208, 625, 200, 50), btnTxt, guiStyle2) ) {
			if (!(pubvar.xEnd) && !(pubvar.MyYNdiag))
				pubvar.MyYNdiag = true;
			helper.JmpNxtTstScn(testnum, guiStyle2);
		}
		
		if (pubvar.xEnd == false && pubvar.MyYNdiag==true) {
			pubvar.myMsg = pubvar.StrTable[155];
			helper.myDrawYNWin();
		}
		if (pubvar.MyYesBtn==true) {
			helper.JmpNxtTstScn(testnum, guiStyle2);
		}
		pubvar.LowTitle2(guiStyle); // go last
		
	}// End OnGUI
	
	/// <summary>
	/// d counts the fakes used, so fakes fill the non-target slots in order. Example:
	/// myoptions[0]=7 and myoptions[1..4]=12,7,30,5 give fake 0, the target, fake 1 and fake 2.
	/// Three fakes cover at most three slots, so the item needs one option equal to myoptions[0].
	/// </summary>
	void X4test() {
		
		int d = 0;
		pubvar.xoopt1 = string.Empty;
		pubvar.xoopt2 = string.Empty;
		pubvar.xoopt3 = string.Empty;
		pubvar.xoopt4 = string.Empty;
		
		pubvar.xtarget = pubvar.mydic.engword [pubvar.myoptions [0]];
		genfakewords (pubvar.xtarget);
		if (pubvar.myoptions [1] == pubvar.myoptions [0]) 
			pubvar.xoopt1 = pubvar.xtarget; else pubvar.xoopt1 = selectedfakestr [d++];
		if (pubvar.myoptions [2] == pubvar.myoptions [0]) 
			pubvar.xoopt2 = pubvar.xtarget; else pubvar.xoopt2 = selectedfakestr [d++];
		if (pubvar.myoptions [3] == pubvar.myoptions [0]) 
			pubvar.xoopt3 = pubvar.xtarget; else pubvar.xoopt3 = selectedfakestr [d++];
		if (pubvar.myoptions [4] == pubvar.myoptions [0]) 
			pubvar.xoopt4 = pubvar.xtarget; else pubvar.xoopt4 = selectedfakestr [d++];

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
		
	} // End X4test

	/// <summary>
	/// Option x1 is right when myoptions[x1] equals myoptions[0], even though the shown texts are
	/// misspellings. oxs[0,tt] counts right answers and oxs[1,tt] wrong ones. The item record gets
	/// the result and the pressed number as text.
	/// </summary>
	void modifyoxs(int tt, int x1, string y1) {

		int itemNum = pubvar.xitem + xitembase;

		StopAllCoroutines();		
		foreach (AudioSource a in GetComponents<AudioSource>()) Destroy(a); // the stopped routines never reach their Destroy
		if (pubvar.myoptions[0] == pubvar.myoptions[x1] ) {
			pubvar.oxs [0,tt]++;
			pubvar.mypick.rightwrong[itemNum] = true;  
		} else {
			pubvar.oxs [1,tt]++;
			pubvar.mypick.rightwrong[itemNum] = false; 
		} 
		pubvar.mypick.youranswer[itemNum] = x1.ToString();
		
		if (helper.GenItems (false,testnum)) {
			X4test ();
		} else {
			pubvar.xEnd = true;
			helper.EndofTestX(tt);
		}
	
	} //end
	/// <summary>
	/// Adds a new AudioSource per call and removes it after the clip length. modifyoxs removes any
	/// source still playing.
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

	/// <summary>
	/// Fills fakestr with one-letter substitutions of org, or of its longest word, and copies three
	/// of them into selectedfakestr.
	/// </summary>
	void genfakewords(string org) {
		string n = string.Empty;
		int xi = 0;
		int k;
		for (int i=0;i<=9;i++)
		{
			fakestr[i] = string.Empty;
		}
		xxflag = false;
		// A space marks a phrase. Only its longest word is altered, and xxflag routes the picks
		// through addPrePost to rebuild the phrase.
		if (org.Contains(" ")==true) {
			n = getLongestWord(org);
			xxflag = true; // chinglish
		} else 
			n = org;
		int nn = n.Length;
		k = 0;
		// Each a-z or A-Z letter yields three variants, and other characters yield none. Example:
		// "cat" gives kat, chat, ciat, cet, cit, cot, cad, cab, cate, and k reaches 9, ending the
		// loop after three letters.
		for (int i=0; i<nn; i++) {
			char c = n[i];
			xi=c;
			if (xi<='z' && xi>='a') {
				fakestr[k++] = n.Substring(0,i) + faketable[xi-'a',1] + n.Substring(i+1,nn-i-1);
				fakestr[k++] = n.Substring(0,i) + faketable[xi-'a',2] + n.Substring(i+1,nn-i-1);
				fakestr[k++] = n.Substring(0,i) + faketable[xi-'a',3] + n.Substring(i+1,nn-i-1);
			}
			if (xi <= 'Z' && xi >= 'A') {
				// Uppercase letters use the same row, with the substitute uppercased.
				fakestr[k++] = n.Substring (0, i) + faketable [xi - 'A', 1].ToUpper () + n.Substring (i + 1, nn - i - 1);
				fakestr[k++] = n.Substring (0, i) + faketable [xi - 'A', 2].ToUpper () + n.Substring (i + 1, nn - i - 1);
				fakestr[k++] = n.Substring (0, i) + faketable [xi - 'A', 3].ToUpper () + n.Substring (i + 1, nn - i - 1);
			}
			if (k>=9) break;
		}//for k=0-9
		// Spaces are restored after every word except the last, so addPrePost can concatenate the
		// parts.
		if (xxflag==true) {
			for (int i=0; i<rntstr.Length-1; i++) {
				rntstr[i]+=" ";
			}
		}
		k = 0;
		// Random.Range with int bounds excludes 4, so picks start at slot 1, 2 or 3 and slot 0 is
		// never chosen. Continuing the "cat" example from slot 2, the picks are ciat, cet and cit.
		xi = Random.Range(1,4);
		for (int i=xi; i<=9; i++) {
			// When the candidate equals an earlier pick, i moves to the next slot. At slot 9 the
			// entry is replaced with a fixed word instead.
			for (int j=0; j<k; j++) {
				string a=string.Empty;
				if (!xxflag)
					a = fakestr[i]; else a = addPrePost(fakestr[i]);
				if (a==selectedfakestr[j]) {
					if (i<9) 
						i++; 
					else 
						fakestr[9]="computer"; // overlap index 9 (10th)
				}
			}
			if (!xxflag) 
				selectedfakestr[k]=fakestr[i]; else selectedfakestr[k]=addPrePost(fakestr[i]);
			k++;
			if (k>=3) break;
		}
	} //end gen_fakewords
	
	/// <summary>
	/// Returns the longest space-separated part, keeping the first one on ties, and stores its
	/// index in whichrnt. Example: "take a walk" returns "take" with whichrnt 0.
	/// </summary>
	public string getLongestWord(string inx) {
		string x = string.Empty;
		whichrnt = -1;
		int lm=0;  //length max
		rntstr=inx.Split(' ');
		for (int i=0; i<rntstr.Length; i++) {
			if (rntstr[i].Length>lm) {
				x=rntstr[i];
				lm=x.Length;
				if (i>=0) {
					whichrnt=i;
				}
			}
		}
		
		return x;
	}
	
	/// <summary>
	/// Puts inx plus a space in place of word whichrnt and keeps the other words, which already end
	/// in a space. Example: rntstr "get ","up" with whichrnt 0 and inx "gat" gives "gat up".
	/// </summary>
	string addPrePost(string inx) {
		string x = string.Empty;
		for (int i=0; i<rntstr.Length; i++) {
			if (i==whichrnt) {
				x+=inx+" ";
			} else 
				x+=rntstr[i];
		}
		return x;
		
	}//end
	
} //class
