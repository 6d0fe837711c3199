/*
 * Steps through the first test's items one at a time. Start picks the opening item, X1test copies
 * that item's word strings into shared pubvar fields, and OnGUI redraws the page from those fields
 * on every GUI pass. Position state lives in static pubvar members (xitem, numWdLearn, mypick,
 * mydic). Because xitembase is 0, item numbers map straight onto the shared arrays. Navigation
 * buttons change pubvar.xitem and then call X1test, so the drawn strings follow each move; the
 * sound button or F10 plays the current word's clip.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
public class anaT1Code : MonoBehaviour {
    private pubvar helper = new pubvar();
    private int testnum=1;
    public GUISkin testGUIskin;
    /// <summary>
    /// Offset of this test's block in the shared mypick arrays; at 0, xitem 1 reads slot 1.
    /// </summary>
    private int xitembase = 0;
    /// <summary>
    /// Set by Start when no item in this block is marked wrong.
    /// </summary>
    private bool allO = false;
    private GUIStyle guiStyle = new GUIStyle();
    private GUIStyle guiStyle2 = new GUIStyle();
    private GUIStyle guiStyle4 = new GUIStyle();
     public Texture2D specIcon;
    public Texture2D p2Texture;
    public Texture2D t1Icon;
    public Texture2D btn2Texture ;
    public string stringOfKeyin;
    public Texture2D btnTexture;
    private string soundFile;
    private string btnTxt;
    /// <summary>
    /// Start overwrites this: true when at least one item is wrong, false when none is; it is
    /// passed to moveNxtPre on every move.
    /// </summary>
    private bool toggleErrOnly = true;
    void Start(){
        pubvar.myScreenW = Screen.width;
        helper.AdjScale();
        pubvar.xitem=1;
        pubvar.xEnd=false;
        int i = 1; 
        // Opens on the first item whose rightwrong flag is false; with numWdLearn 3 and flags
        // true, false, true the loop breaks at i 2 and xitem becomes 2.
        for(i=1;i<=pubvar.numWdLearn;i++){
            if(!(pubvar.mypick.rightwrong[i+xitembase])){
                pubvar.xitem=i; break;
            }
        }
        // Without a break the loop leaves i at numWdLearn+1, so every item is right; numWdLearn 0
        // also lands here because the loop never runs.
        if(i==(pubvar.numWdLearn+1)){ 
            allO=true;
        }
        if(allO){ 
            toggleErrOnly = false;
            pubvar.xitem = 1;
        }else { 
            toggleErrOnly = true;
        }
        // Loads the chosen item's strings before the first OnGUI pass reads them.
        X1test();
   }
    void OnApplicationQuit() {
        Application.CancelQuit(); // 取消程式結束
     }
     void Update () {
     }
     void Awake () {
     }
     void OnGUI() {
     // Captured once per pass, so after a navigation click the rest of this pass still uses the
     // old slot; the next pass picks up the new xitem.
     int item = pubvar.xitem + xitembase;
     // Coordinates below are fixed layout units that pubvar.scale and pivotPoint map onto the
     // screen.
     GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);
     GUI.skin = testGUIskin;
     //***********  main title ********
     GUI.DrawTexture(new Rect(0,0,pubvar.baseW, pubvar.baseH), p2Texture);
     GUI.DrawTexture(new Rect(910 ,70 ,60,60), specIcon);
     guiStyle.alignment = TextAnchor.MiddleCenter;
     guiStyle.fontSize = 28;
     guiStyle.normal.textColor = pubvar.myBlue;
     GUI.Label (new Rect (250, 55, 600, 40), 
      pubvar.myTitle+pubvar.StrTable[57]+"\n"+pubvar.myTitle2, guiStyle);
     GUI.DrawTexture(new Rect(280 ,105,40,40), t1Icon);
     guiStyle.fontSize = 36;
     guiStyle.alignment = TextAnchor.MiddleLeft;
     GUI.Label (new Rect (330, 105, 550, 40), pubvar.testTitles[1], guiStyle);
     pubvar.TheXitem(40,560,guiStyle);
     guiStyle.fontSize = 30;
     guiStyle.alignment = TextAnchor.MiddleCenter;
     //**** toggle show error only *************
     guiStyle4= GUI.skin.toggle;
     guiStyle4.fontSize =32;
     guiStyle4.alignment = TextAnchor.MiddleLeft;
     toggleErrOnly = GUI.Toggle (new Rect (pubvar.baseW/2,560,40, 40), toggleErrOnly,
        pubvar.StrTable[46],testGUIskin.customStyles[0]);
     guiStyle2= GUI.skin.button;
     guiStyle2.fontSize = 32;
     guiStyle2.alignment = TextAnchor.MiddleCenter;

     //********************************  sound button
     Event currentEvent=Event.current; //判斷是不是敲鍵盤的
     // && binds tighter than ||, so this fires on a click or on an F10 key-down; the button is
     // evaluated first, so it is drawn even on key events.
     if (GUI.Button (new Rect (534, 625, 200, 50), btnTexture, guiStyle2)
         || 
         currentEvent.type == EventType.keyDown
          && currentEvent.keyCode == KeyCode.F10
      
      ){
        // pwid turns the slot into a word id, which indexes the dictionary's file-name array.
        soundFile = pubvar.mydic.fn[pubvar.mypick.pwid[item]];
        StartCoroutine(PlaySingleSound(soundFile));
     }
    //**********
    guiStyle.normal.textColor = pubvar.mycolor3;
    guiStyle.fontSize = pubvar.dynamicfontsize(pubvar.xtarget);
    guiStyle.alignment = TextAnchor.UpperLeft;
    GUI.Label (new Rect( 40, 150, pubvar.baseW - 65, 300),  pubvar.xtarget, guiStyle);
    guiStyle.normal.textColor = pubvar.mycolor6;
    pubvar.rightAndwrong(40,300,testnum,item,guiStyle); //顯示對錯
          //====================================== 下一筆 上一筆 離開================
     guiStyle2= GUI.skin.button;
     guiStyle2.alignment = TextAnchor.MiddleCenter;
     btnTxt = (pubvar.xitem > 1) ? pubvar.StrTable[52] : pubvar.StrTable[53];
            // The && stops before GUI.Button on the first item, so no backward button is drawn
            // there.
            if (pubvar.xitem > 1 && GUI.Button (new Rect (45, 625, 200, 50), btnTxt, guiStyle2)) {
                //---- 移動控制         <-- - - - - - - - -
                helper.moveNxtPre(-1, toggleErrOnly, xitembase); 
                // xitem is checked again after moveNxtPre so it never drops below 1, and X1test
                // reloads the strings for the new item.
                if (pubvar.xitem > 1) { pubvar.xitem--; X1test();}
             }
             btnTxt = (pubvar.xitem < pubvar.numWdLearn) ? pubvar.StrTable[54] : pubvar.StrTable[55];
            // The forward button appears only when slot item+1 already holds an answer or this is
            // the last item; youranswer is read first, so that slot must exist even on the last
            // item.
            if(pubvar.mypick.youranswer[item+1]!= null || pubvar.xitem==pubvar.numWdLearn)
             if(GUI.Button (new Rect (290, 625, 200, 50), btnTxt , guiStyle2)) {
                //---- 移動控制         - - - - - - - - ->
                 helper.moveNxtPre(1, toggleErrOnly, xitembase);
                 // On the last item the click still calls moveNxtPre, but xitem stays put: with
                 // numWdLearn 10 and xitem 10 it remains 10.
                 if (pubvar.xitem < pubvar.numWdLearn) { pubvar.xitem++; X1test();}
             }
             if (GUI.Button (new Rect (779, 625, 200, 50), pubvar.StrTable[0], guiStyle2)) {
                 // -- LOAD START SCENE ---
                 Application.LoadLevel ("anasel");
             }
             pubvar.LowTitle2(guiStyle);
     }
     /// <summary>
     /// Sets xtarget from chnword and xoopt1 from engword for the current item's word id; OnGUI
     /// only reads these fields, so every change of xitem needs a call here.
     /// </summary>
     void X1test(){
        int item = pubvar.xitem+xitembase;
        pubvar.xtarget = pubvar.mydic.chnword[pubvar.mypick.pwid[item]]; 
        pubvar.xoopt1 = pubvar.mydic.engword[pubvar.mypick.pwid[item]];
     }
     private  IEnumerator PlaySingleSound(string ysoundFile)
     {
        // Each call adds its own AudioSource, so repeated presses overlap rather than cut each
        // other off; the source is removed once the clip's length has passed.
        AudioSource yaudio = gameObject.AddComponent<AudioSource>();
        // The clip is loaded by name from a Resources/voices folder, and the wait below reads its
        // length, so it must load.
        yaudio.clip = (AudioClip)Resources.Load("voices/" + ysoundFile);
        yaudio.Play();
        yield return new WaitForSeconds(yaudio.clip.length);
        Destroy(yaudio);
        
     }
}
