/*
 * Runs one timed four-choice listening quiz round, numbered 5, drawn with immediate-mode GUI: a
 * Chinese word from pubvar.mydic.chnword is shown and the player picks which of four spoken
 * options matches it. Start resets the round's counters, asks helper.GenItems for the first item
 * and lets X5test load it, record it in pubvar.mypick and play all four clips in turn. Each
 * answer, by button or number key, goes through modifyoxs, which scores it and then either loads
 * the next item or ends the round. Update ends the round when the timer runs out. Round state
 * lives in static pubvar fields shared with helper.
 */
using UnityEngine;
using System.Collections;


using UnityEngine.UI;


public class t5SceneCode : MonoBehaviour
{

	public Texture2D specIcon;
	public Texture2D p2Texture;

	public Texture2D t3Icon;
	
	// 返回鈕
	public Texture2D btn2Texture;
	public GUISkin testGUIskin;

	public string stringOfKeyin;
	public Texture2D btnTexture;
	private string btnTxt;
	/// <summary>
	/// Instance methods are called through this helper, while shared state is read and written
	/// through static pubvar fields.
	/// </summary>
	pubvar helper=new pubvar();
	HHFtimer myTimer=new HHFtimer(); //宣告自已建的Timer
	GUIStyle guiStyle=new GUIStyle();
	GUIStyle guiStyle2=new GUIStyle();
	
	/// <summary>
	/// Selects this round's column in pubvar.oxs and its entries in pubvar.timeLimit and
	/// pubvar.testTitles.
	/// </summary>
	private int testnum=5;
	/// <summary>
	/// First slot of this round in the pubvar.mypick arrays; with pubvar.mypicknum at 3 it is
	/// 4*2=8, so item 2 lands at 10. It is computed once, when the component is created.
	/// </summary>
	private int xitembase=4*(pubvar.mypicknum-1);
	
	/// <summary>
	/// xtmp holds the plain speaker-button background and ytmp the highlight that marks the clip
	/// now playing.
	/// </summary>
	public Texture2D xtmp,ytmp;
	
	void Start ()
	{
		pubvar.myScreenW=Screen.width;
		helper.AdjScale();
		pubvar.xitem=0;  // 個人化
	  	// Rows 0 and 1 count right and wrong answers, incremented in modifyoxs, and are zeroed
	  	// each time the scene starts.
	  	pubvar.oxs[0,testnum]=0;
	  	pubvar.oxs[1,testnum]=0;
  	    pubvar.oxs[2,testnum]=0;
  	    
  	    pubvar.xEnd=false;
  	    
  	    // The plain background is taken before X5test starts Play4Sound, which overwrites the
  	    // backgrounds of styles 2 to 5.
  	    xtmp=testGUIskin.customStyles[2].normal.background;
  	    ytmp= pubvar.aa6;//小喇叭圖塊檔名
  	    
		// When GenItems returns false, no item is loaded and xtarget and the options keep their
		// earlier values.
		if (helper.GenItems(false,testnum)){
					X5test();
		}
			
		pubvar.timeRemaining=pubvar.timeLimit[testnum];	
		pubvar.MyMsgBox=true;
	   	    
	}
	
	 void OnApplicationQuit(){
		  Application.CancelQuit();
	}
	
	void Update (){  // 監測時間到否
		// xEnd is set before EndofTestX, so the timer ends the round only once and does nothing
		// after modifyoxs has ended it.
		if (!pubvar.xEnd){
			if(myTimer.TestXOver()){
					pubvar.xEnd=true;
					helper.EndofTestX(testnum);
		 	}  //end if
	   	}

	}
	
	void Awake ()
	  {
	  }
	  
	  	//****背景初始化******
	void OnGUI ()
{

	   // Rectangles below are laid out on a pubvar.baseW by pubvar.baseH canvas and scaled around
	   // pubvar.pivotPoint; later draws cover earlier ones.
	   GUIUtility.ScaleAroundPivot (pubvar.scale, pubvar.pivotPoint);
	   GUI.skin = testGUIskin;
		GUI.DrawTexture(new Rect(0, 0, pubvar.baseW, pubvar.baseH),p2Texture); //第3關背景
	
			
		GUI.DrawTexture (new Rect(910, 70, 60, 60), specIcon); //題圖
			
		guiStyle.richText=true; 
		guiStyle.alignment =TextAnchor.UpperCenter; //水平置中,垂直置上
		guiStyle.fontSize = 28;
		guiStyle.normal.textColor =pubvar.myBlue;
		GUI.Label(new Rect(250, 55, 600, 40), pubvar.myTitle+pubvar.StrTable[57]//新。單字第四關
		          +"\n"+pubvar.myTitle2
		           ,guiStyle);
		
		
		GUI.DrawTexture (new Rect(300, 105, 40, 40), t3Icon); // 第4關小圖示
		//題目
		guiStyle.fontSize = 36;
		guiStyle.alignment=TextAnchor.MiddleLeft;
		GUI.Label(new Rect(350, 105,550,40), pubvar.testTitles[testnum], guiStyle);  //題目
		

		// Each answer condition below checks this event, so pressing 1 to 4 on the main row or
		// keypad answers just as a click does.
		Event e = Event.current;
		
		
		
			//Q
		guiStyle.alignment=TextAnchor.UpperLeft; //以w500h125的區間水平置左上  問題提問詞
		guiStyle.normal.textColor =pubvar.mycolor2;		
		GUI.Label(new Rect(40, 160, pubvar.baseW-200, 36), "Question:", guiStyle);
		
		guiStyle.normal.textColor =pubvar.mycolor6;
		guiStyle.fontSize =  pubvar.dynamicfontsize(pubvar.xtarget);//介詞能再大些	
		
		GUI.Label(new Rect(40, 202, pubvar.baseW-200, 100), pubvar.xtarget, guiStyle);

	   if (GUI.Button(new Rect(pubvar.baseW-100, 200, 60, 40), btn2Texture,testGUIskin.customStyles[1] )){ 
			  helper.ResetAllmyWin(0);
	   }

		int buttonWidth=100;
		

		GUI.Label(new Rect(35, 300, 65, 40), "1.", guiStyle);
		// Speaker buttons 1 to 4 use custom styles 2 to 5, whose backgrounds Play4Sound swaps to
		// show the clip playing; a click replays only that option.
		if (GUI.Button(new Rect(80, 300, buttonWidth, 50), btnTexture,testGUIskin.customStyles[2])){
			StartCoroutine(PlaySingleSound(1));
		}

		// On the first OnGUI pass guiStyle2 is still the new GUIStyle; after that it is the skin's
		// button style assigned further down.
		if ( GUI.Button(new Rect((buttonWidth+85), 300, buttonWidth, 50), "1",guiStyle2) || 
		   (e.type == EventType.keyDown && (e.keyCode == KeyCode.Alpha1||(e.keyCode==KeyCode.Keypad1))) )
		{
			
			if (!pubvar.xEnd){
				  modifyoxs(testnum,1,pubvar.xoopt1);
			}
		}

		GUI.Label(new Rect(35, 360, 65, 40), "2.", guiStyle);
		if (GUI.Button(new Rect(80, 360, buttonWidth, 50), btnTexture,testGUIskin.customStyles[3])){
			StartCoroutine(PlaySingleSound(2));//播放聲音
		}

		if ( GUI.Button(new Rect((buttonWidth+85), 360, buttonWidth, 50), "2",guiStyle2) || 
		   (e.type == EventType.keyDown && (e.keyCode == KeyCode.Alpha2||(e.keyCode==KeyCode.Keypad2))) )
		{
		
			if (!pubvar.xEnd){
				  modifyoxs(testnum,2,pubvar.xoopt2);
			}
		}

		
		GUI.Label(new Rect(35, 420, 65, 40), "3.", guiStyle);
		if (GUI.Button(new Rect(80, 420, buttonWidth, 50), btnTexture,testGUIskin.customStyles[4])){
			StartCoroutine(PlaySingleSound(3));
		}
 
		if ( GUI.Button(new Rect((buttonWidth+85), 420, buttonWidth, 50), "3",guiStyle2) || 
		   (e.type == EventType.keyDown && (e.keyCode == KeyCode.Alpha3||(e.keyCode==KeyCode.Keypad3))) )
		{
			if (!pubvar.xEnd){
				  modifyoxs(testnum,3,pubvar.xoopt3);
			}
		}
		
		
		GUI.Label(new Rect(35, 480, 65, 40), "4.", guiStyle);
		if (GUI.Button(new Rect(80, 480, buttonWidth, 50), btnTexture,testGUIskin.customStyles[5])){
			StartCoroutine(PlaySingleSound(4));
		}
  
		if ((GUI.Button(new Rect((buttonWidth+85), 480, buttonWidth, 50), "4",guiStyle2) || 
		   (e.type == EventType.keyDown && (e.keyCode == KeyCode.Alpha4||(e.keyCode==KeyCode.Keypad4)))) )
		{
			
			if (!pubvar.xEnd){
				 modifyoxs(testnum,4,pubvar.xoopt4);
			 }
		}
		
		guiStyle.fontSize = 32;
		GUI.Label(new Rect(730, 160, 250, 32), pubvar.StrTable[1] + myTimer.timeStr(pubvar.timeRemaining), guiStyle);
		helper.showRightWrong(600,500,testnum,guiStyle); 
		
		// GUIStyle is a reference type, so the 32-point size is set on the skin's own button
		// style.
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;  
		
		btnTxt= helper.CngBtnTxt(testnum);
		

		 // While answering is open the first click only raises the confirmation flag; JmpNxtTstScn
		 // is called either way.
		 if (GUI.Button(new Rect(208, 625, 200, 50), btnTxt , guiStyle2)){
			 rePaintBtn();
			 if (!pubvar.xEnd && !pubvar.MyYNdiag){  //作答中未結束
				pubvar.MyYNdiag=true;
			 }
			 helper.JmpNxtTstScn(testnum,guiStyle2);  //過渡到下一測驗
		 }
		 
		if (!pubvar.xEnd && pubvar.MyYNdiag){   //showMessBoxyn
			pubvar.myMsg=pubvar.StrTable[155];    //確定結束目前測驗?"精選對錯表",
				    			           
		   	helper.myDrawYNWin();

		}
					        			  
		if (pubvar.MyYesBtn){ //表示選擇確定要跳下一時段的書寫測驗
			helper.JmpNxtTstScn(testnum,guiStyle2);
		}
	
		pubvar.LowTitle2(guiStyle); 
}

	
	
	// 出題系統
	
	
	void X5test(){
		// The target is shown as the Chinese word for myoptions[0], while the four options are
		// sound file names from mydic.fn.
		pubvar.xtarget=pubvar.mydic.chnword[pubvar.myoptions[0]];	
			
			
			pubvar.xoopt1=pubvar.mydic.fn[pubvar.myoptions[1]];
			pubvar.xoopt2=pubvar.mydic.fn[pubvar.myoptions[2]];
			pubvar.xoopt3=pubvar.mydic.fn[pubvar.myoptions[3]];
			pubvar.xoopt4=pubvar.mydic.fn[pubvar.myoptions[4]];
			

			int itemNum=pubvar.xitem+xitembase;
			pubvar.mypick.tx[itemNum]=pubvar.myoptions[5];
			pubvar.mypick.pwid[itemNum]=pubvar.myoptions[0];
			
			pubvar.mypick.myopt1num[itemNum]=pubvar.myoptions[1];
			pubvar.mypick.myopt1[itemNum]=pubvar.xoopt1;
			pubvar.mypick.myopt2num[itemNum]=pubvar.myoptions[2];
			pubvar.mypick.myopt2[itemNum]=pubvar.xoopt2;
			pubvar.mypick.myopt3num[itemNum]=pubvar.myoptions[3];
			pubvar.mypick.myopt3[itemNum]=pubvar.xoopt3;
			pubvar.mypick.myopt4num[itemNum]=pubvar.myoptions[4];
			pubvar.mypick.myopt4[itemNum]=pubvar.xoopt4;
		
			
		
		   	helper.myCloseWin();//關閉各種對話窗
				
			// Each new item, including one loaded after an answer, plays all four options again.
			StartCoroutine(Play4Sound()); //先播
	}//end X5


	
	/// <summary>
	/// Scores one answer, x1 being option 1 to 4. Sound and highlights are cleared first so the
	/// next item's Play4Sound starts silent and plain.
	/// </summary>
	void modifyoxs(int tt,int x1,string y1){
	    int itemNum=pubvar.xitem+xitembase;
		StopAllCoroutines();  //   先終止播聲音
		foreach (AudioSource a in GetComponents<AudioSource>()) Destroy(a); // the stopped routines never reach their Destroy
		
		rePaintBtn();
			// Right when the chosen option's index equals the target's: with myoptions
			// {7,3,7,9,12}, choosing 2 compares 7 with 7 and counts as right.
			if (pubvar.myoptions[0]==pubvar.myoptions[x1]){  //正確 //選2則是2234
				pubvar.oxs[0,tt]+=1;
				pubvar.mypick.rightwrong[itemNum]=true;   //--2 答案正確與否
			}else{  //錯誤
				pubvar.oxs[1,tt]+=1;
				pubvar.mypick.rightwrong[itemNum]=false;  //--2 答案正確與否
			}		
			
			// The answer is stored as the option digit, such as "2".
			pubvar.mypick.youranswer[itemNum]=x1.ToString();
			
			if (helper.GenItems(false,testnum))	{	
			    	X5test();
			}else{
					pubvar.xEnd=true;
					helper.EndofTestX(tt);
			}
			
	}//end modify

	
	
//英文單字播聲音  四連播
IEnumerator Play4Sound(){
	// Plays the four clips in turn through one AudioSource; the source is destroyed at the end, or
	// by modifyoxs if an answer stops the routine.
	AudioSource yaudio=gameObject.AddComponent<AudioSource>();
	int j=1;
	while (j<=4){
		string soundFile=pubvar.mydic.fn[pubvar.myoptions[j]];//四個連放		
		yaudio.clip = (AudioClip)Resources.Load("voices/"+soundFile);
		yaudio.Play();
				
		// At step j the speaker goes on style j+1 and the previous style returns to plain; at j=3
		// style 3 clears and style 4 lights.
		switch(j){ 
				case 1:	testGUIskin.customStyles[2].normal.background=ytmp;break;
				case 2:testGUIskin.customStyles[2].normal.background=xtmp;
			           testGUIskin.customStyles[3].normal.background=ytmp;break;
				case 3:	testGUIskin.customStyles[3].normal.background=xtmp;
						testGUIskin.customStyles[4].normal.background=ytmp;break;
				case 4:	testGUIskin.customStyles[4].normal.background=xtmp;
						testGUIskin.customStyles[5].normal.background=ytmp;break;
			
			}
		
		
		yield return new WaitForSeconds(yaudio.clip.length);	
		
		j++;
	}
	// Style 5 is never cleared inside the loop, so it is reset once after the last clip.
	testGUIskin.customStyles[5].normal.background=xtmp;
	Destroy(yaudio);
}




//英文單字播聲音  單播
IEnumerator PlaySingleSound(int option){
			// Uses its own new AudioSource, so this clip can overlap the four-clip run; the source
			// is destroyed after the clip length.
			string soundFile=pubvar.mydic.fn[pubvar.myoptions[option]];
			AudioSource yaudio=gameObject.AddComponent<AudioSource>();
			yaudio.clip = (AudioClip)Resources.Load("voices"+"/"+soundFile);
			yaudio.Play();
			yield return new WaitForSeconds(yaudio.clip.length);	
			Destroy(yaudio);
	}

	/// <summary>
	/// Puts speaker styles 2 to 5 back to the plain background saved in xtmp.
	/// </summary>
	void rePaintBtn(){
		for(int i=2;i<=5;i++){
			//camp.customStyles[2]与camp.customStyles[5]为自定义的GUIStyle样式的ID
			testGUIskin.customStyles[i].normal.background=xtmp;
		}	
	}//重繪

		
}
