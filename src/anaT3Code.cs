/*
 * Steps through the third test's items, stored in the shared mypick arrays from xitembase =
 * 2*(mypicknum-1). The layout matches the second test: English target, four numbered options, five
 * row buttons calling ResetAllmyWin, the result line and myDrawWin. X3test also starts the word's
 * clip, so a sound plays when the scene opens and after every move. Start chooses the first wrong
 * item, and every change of pubvar.xitem is followed by X3test.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
public class anaT3Code : MonoBehaviour {
    private pubvar helper = new pubvar();
    private int testnum=3;
    public GUISkin testGUIskin;
    /// <summary>
    /// Read once at construction; with mypicknum 11 this is 20, so xitem 1 maps to slot 21, just
    /// past the second test's block.
    /// </summary>
    private int xitembase = 2*(pubvar.mypicknum-1);
    /// <summary>
    /// Start overwrites toggleErrOnly in both branches.
    /// </summary>
    private bool allO = false, toggleErrOnly=true; 
    private GUIStyle guiStyle = new GUIStyle();
    private GUIStyle guiStyle2 = new GUIStyle();
    private GUIStyle guiStyle3 = new GUIStyle();
    private GUIStyle guiStyle4 = new GUIStyle();
     public Texture2D specIcon;
    public Texture2D p2Texture;
    public Texture2D t3Icon;
    public Texture2D btn2Texture ;
    public string stringOfKeyin;
    public Texture2D btnTexture;
    private string soundFile;
    private string btnTxt;
    void Start(){
        pubvar.myScreenW = Screen.width;
        helper.AdjScale();
        pubvar.xitem=1;
        pubvar.xEnd=false;
        int i = 1; 
        // Opens on the first item of this block whose rightwrong flag is false; with flags true,
        // true, false, xitem becomes 3.
        for(i=1;i<=pubvar.numWdLearn;i++){
            if(!(pubvar.mypick.rightwrong[i+xitembase])){
                pubvar.xitem=i; break;
            }
        }
        // No break leaves i at numWdLearn+1: every item is right, or numWdLearn is 0 and the loop
        // never ran.
        if(i==(pubvar.numWdLearn+1)){
            allO=true;
        }
        if(allO){ 
            toggleErrOnly = false;
            pubvar.xitem = 1;
        }else { 
            toggleErrOnly = true;
        }
        // Besides loading the strings, this plays the opening item's sound.
        X3test();
   }
    void OnApplicationQuit() {
        Application.CancelQuit(); // 取消程式結束
     }
     void Update () {
     }
     void Awake () {
     }
     void OnGUI() {
     // Captured once per pass; a navigation click below takes effect for the labels on the next
     // pass.
     int item = pubvar.xitem + xitembase;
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
     GUI.DrawTexture(new Rect(280 ,105,40,40), t3Icon);
     guiStyle.fontSize = 36;
     guiStyle.alignment = TextAnchor.MiddleLeft;
     GUI.Label (new Rect (330, 105, 550, 40), pubvar.testTitles[3], guiStyle);
         //**************************** shuffle bt *************
      if (GUI.Button (new Rect (pubvar.baseW - 100, 200, 60, 40), btn2Texture,testGUIskin.customStyles[1])) {
         helper.ResetAllmyWin(0);
     }
     if (GUI.Button (new Rect (pubvar.baseW - 100, 300, 60, 40), btn2Texture,testGUIskin.customStyles[1])) {
         helper.ResetAllmyWin(1);
    }
    if (GUI.Button (new Rect (pubvar.baseW - 100, 345, 60, 40), btn2Texture,testGUIskin.customStyles[1])) {
         helper.ResetAllmyWin(2);
    } 
    if (GUI.Button (new Rect (pubvar.baseW - 100, 390, 60, 40), btn2Texture,testGUIskin.customStyles[1])) {
         helper.ResetAllmyWin(3);
    } 
    if (GUI.Button (new Rect (pubvar.baseW - 100, 435, 60, 40), btn2Texture,testGUIskin.customStyles[1])) {
         helper.ResetAllmyWin(4);
    } 
     pubvar.TheXitem(40,560,guiStyle);
     //***** show wrong choices only *****
     guiStyle4= GUI.skin.toggle;
     guiStyle4.fontSize =32;
     // The toggle's value is kept in toggleErrOnly and handed to moveNxtPre on each move.
     toggleErrOnly = GUI.Toggle (new Rect (pubvar.baseW/2+30,530,40, 40), toggleErrOnly, 
        pubvar.StrTable[46],testGUIskin.customStyles[0]);
     guiStyle2= GUI.skin.button;
     guiStyle2.fontSize = 32;
     guiStyle2.alignment = TextAnchor.MiddleCenter;
     Event currentEvent=Event.current; //判斷是不是敲鍵盤的
     //=================================================  sound ===========================
     if (GUI.Button (new Rect (534, 625, 200, 50), btnTexture, guiStyle2)
          || 
         currentEvent.type == EventType.keyDown
          && currentEvent.keyCode == KeyCode.F10
      
      ){
        // pwid turns the slot into a word id, which indexes the dictionary's file-name array.
        soundFile = pubvar.mydic.fn[pubvar.mypick.pwid[item]];
        StartCoroutine(PlaySingleSound(soundFile));
     }
    //********************* target *******************
    guiStyle.fontSize = pubvar.dynamicfontsize(pubvar.xtarget);
    guiStyle.normal.textColor = pubvar.mycolor3;
    guiStyle.alignment = TextAnchor.UpperLeft;
    // The target stops 200 units short of the right edge, leaving room for the button column at
    // baseW - 100.
    GUI.Label (new Rect( 40, 160, pubvar.baseW - 200, 100),  pubvar.xtarget, guiStyle);

    //**************** option win *************************
    guiStyle.normal.textColor = pubvar.mycolor6;
    
    // Option text uses the skin's label style and the row numbers use guiStyle, both unwrapped so
    // each option stays on one 40-unit row.
    guiStyle3= GUI.skin.label; 
    guiStyle3.fontSize = 30;
    guiStyle3.alignment = TextAnchor.MiddleLeft;
    guiStyle3.wordWrap = false;
    guiStyle.fontSize = 36;
    guiStyle.wordWrap = false;
    // Rows start at 300 and are 45 units apart, level with the buttons beside them.
    GUI.Label (new Rect (35, 300, 20, 40),  "1.", guiStyle);
    GUI.Label (new Rect (65, 300, pubvar.baseW-170, 40),  pubvar.xoopt1, guiStyle3);
    GUI.Label (new Rect (35, 345, 20, 40),  "2.", guiStyle);
    GUI.Label (new Rect (65, 345, pubvar.baseW-170, 40),  pubvar.xoopt2, guiStyle3);
    GUI.Label (new Rect (35, 390, 20, 40),  "3.", guiStyle);
    GUI.Label (new Rect (65, 390, pubvar.baseW-170, 40),  pubvar.xoopt3, guiStyle3);
    GUI.Label (new Rect (35, 435, 20, 40),  "4.", guiStyle);
    GUI.Label (new Rect (65, 435, pubvar.baseW-170, 40),  pubvar.xoopt4, guiStyle3);

    // Drawn at 490, below the last option row.
    pubvar.rightAndwrong(40,490,testnum,item,guiStyle); //顯示對錯
    helper.myDrawWin();
      
         //====================================== last Or return ================
     guiStyle2= GUI.skin.button;
     guiStyle2.fontSize = 32;
     guiStyle2.alignment = TextAnchor.MiddleCenter;
     btnTxt = (pubvar.xitem > 1) ? pubvar.StrTable[52] : pubvar.StrTable[53];
            // The && stops before GUI.Button on the first item, so no backward button is drawn
            // there.
            if (pubvar.xitem > 1 && GUI.Button (new Rect (45, 625, 200, 50), btnTxt, guiStyle2)) {
                //---- 移動控制         <-- - - - - - - - -
                helper.moveNxtPre(-1, toggleErrOnly, xitembase); 
                // The bound is rechecked after moveNxtPre so xitem never drops below 1, and X3test
                // reloads and replays the new item.
                if (pubvar.xitem > 1) { pubvar.xitem--; X3test();}
             }
             btnTxt = (pubvar.xitem < pubvar.numWdLearn) ? pubvar.StrTable[54] : pubvar.StrTable[55];
            // Forward is offered only when slot item+1 holds an answer or this is the last item;
            // youranswer is read first, so that slot must exist even on the last item.
            if(pubvar.mypick.youranswer[item+1]!= null || pubvar.xitem==pubvar.numWdLearn)
            if (GUI.Button (new Rect (290, 625, 200, 50), btnTxt , guiStyle2)) {
                //---- 移動控制         - - - - - - - - ->
                 helper.moveNxtPre(1, toggleErrOnly, xitembase);
                 // At the last item xitem stays put, so no new item is loaded and no sound starts.
                 if (pubvar.xitem < pubvar.numWdLearn) { pubvar.xitem++; X3test();}
             }
             if (GUI.Button (new Rect (779, 625, 200, 50), pubvar.StrTable[0], guiStyle2)) {
                 // -- LOAD START SCENE ---
                 Application.LoadLevel ("anasel");
             }
             pubvar.LowTitle2(guiStyle);
     }
     /// <summary>
     /// Loads the target from engword and the four options stored for this slot, then plays the
     /// word's clip.
     /// </summary>
     void X3test(){
        int item = pubvar.xitem+xitembase;
        pubvar.xtarget = pubvar.mydic.engword[pubvar.mypick.pwid[item]];
        pubvar.xoopt1 = pubvar.mypick.myopt1[item]; 
        pubvar.xoopt2 = pubvar.mypick.myopt2[item]; 
        pubvar.xoopt3 = pubvar.mypick.myopt3[item]; 
        pubvar.xoopt4 = pubvar.mypick.myopt4[item]; 
        // Playback starts on every load, so together with the button and F10 several AudioSources
        // can be playing at once.
        soundFile = pubvar.mydic.fn[pubvar.mypick.pwid[item]];
        StartCoroutine(PlaySingleSound(soundFile));
     }
     private  IEnumerator PlaySingleSound(string ysoundFile)
     {
        // Each call adds its own AudioSource and destroys it after the clip's length; the clip
        // must load from Resources/voices for that wait to work.
        AudioSource yaudio = gameObject.AddComponent<AudioSource>();
        yaudio.clip = (AudioClip)Resources.Load("voices/" + ysoundFile);
        yaudio.Play();
        yield return new WaitForSeconds(yaudio.clip.length);
        Destroy(yaudio);
        
     }
}
