/*
 * Holds the program-wide shared state as static fields: the indexed UI text table, test titles and
 * time limits, the word dictionaries, the per-item option slots, the score table, login and
 * exam-code strings, server endpoints, colours and dialog flags. The instance methods work on that
 * state. GenItems draws one question at a time from mydic into myoptions. EndofTestX and
 * CalTimeStr turn the timer and oxs into elapsed times and padded wrong counts. The IMGUI window
 * methods draw popups whose contents and visibility come from MydoWindow, myMsg, MyMsgBox and
 * MyYNdiag. The LoginOnline coroutine posts the online state and, once, the used-licence count to
 * the server.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class pubvar : MonoBehaviour
{
    /// <summary>
    /// Scratch indices for GenItems: j keeps the last random dictionary index across its loops, and
    /// i is the slot that receives the correct answer. ResetAllmyWin declares its own local i,
    /// which hides this field.
    /// </summary>
    int i, j;
    /// <summary>
    /// Copy of the target word's avoiditems entry; any candidate distractor whose English word
    /// occurs inside this string is rejected.
    /// </summary>
    string targetAvoidStr;   //避免單詞重複

    /// <summary>
    /// False while a test is running and true once it has ended; CalTimeStr uses it to choose
    /// between remaining and elapsed time, and EndofTestX does nothing until it is true.
    /// </summary>
    public static bool xEnd;
    public static int anaSelectItem; //1:anaFlag=true;以word查資料;2:by pk兩種形式
    public static int checksum;   //送pvqc_Score作檢查的
    public static int numOnLine;   //送pvqc_Score作檢查的

    public static int xusedQty;//用了的授權數量
    /// <summary>
    /// While this is 0, LoginOnline still has to post xusedQty; LoginOnline sets it to 1 after that
    /// post completes, so later calls skip it.
    /// </summary>
    public static int yusedQtyFlag;//用了的授權數量enter
    public static int myScreenW;//第一次螢幕顯示寬

    public static string VerStr = "Ver.12132019";

    public static string myTitle = "VQC 英文單字能力";
    public static string myTitle2= "<color=#aa07b1><size=24>Upper Intermediate (B2), for Senior High level</size></color>";

    /// <summary>
    /// Sets the length of every array in mydic and mydic2 and the upper bound for random word
    /// indices. It is declared above those fields because static initializers run in text order;
    /// placed below them, the arrays would be created with length 0.
    /// </summary>
    public static int myint = 6515; //要與Gen動態題庫的VocQty值相同

    public static int TotalNumVoc = 7000; //Gen動態題庫(Pst_Gen_Voc)產生判斷用
    public static int halfTotalNumVoc = 299; //1746 299 VocQty/4+1000

    public static int myGrade = 10; // 0:for PK;8:for learning; 9:for learning; 10: testing; E: Extension

    public static int authBit = 4;
    public static string[] authCode = { "E", "E", "E", "z" };
    public static string[] RanktestTitles = { string.Empty, "3000 Words", "4500 Words", "6000 Words" };
    public static int[] GradeIDs = { 0, 8, 9, 10 };
    /// <summary>
    /// Seconds allowed per test index: index 0 gets 0, index 1 gets 20*60 = 1200 and indexes 2 to 6
    /// get 600. The seven entries line up with testTitles and with the second dimension of oxs, and
    /// EndofTestX reads timeLimit[tt].
    /// </summary>
    public static float[] timeLimit = {0, 20 * 60, 10 * 60, 10 * 60, 10 * 60, 10 * 60, 10 * 60};

    public static string[] testTitles ={ "PK測驗", "測驗1:看中文,拼寫英文", "測驗2:看英文,選中文",
                                        "測驗3:聽英文發音,選中文",  "測驗4:聽英文發音,選英文",
                                        "測驗5:看中文,聽選英文發音", "測驗6:看英文,聽選英文發音" };

    public static string myBrandNm = "PVQC ICT Sp";
    public static string myCmpNm = "Contoso";
    public static string myMsg = "歡迎光臨Contoso測評系統!";

    /// <summary>
    /// UI text looked up by position, with the trailing comment on each entry giving its index;
    /// code refers to entries by number (for example 0, 1, 2, 88, 156, 157), so inserting or
    /// removing an entry shifts every later index. The final empty string sits at index 197.
    /// </summary>
    public static string[] StrTable = {"返回",                    //0
                                    "本測驗餘時:",                //1
                                    "本測驗耗時:",                //2
                                    "認證碼:",                    //3
                                    "監考員帳號:",                //4
                                    "考生身份證末5碼:",           //5
                                    "Email或Password不可是空的、不可包含空格(space)、Email必須包含@與句點(.)",  //6
                                    "連接中，請稍候...",          //7
                                    "Login",                      //8
                                    "Quit",                       //9
                                    "Goto server",                //10
                                    "您已經輸入認證碼，表示是正式檢測，您還必須輸入「監考員帳號」與您自己的「身份證末5碼」。", //11
                                    "「認證碼」必須輸入「剛好15碼」，「身份證末5碼」必須輸入「剛好5碼」，請檢查您輸入的碼數是否正確。", //12
                                    "您輸入的認證碼錯誤。",       //13
                                    "認證碼有問題。",             //14
                                    "網路或server回應錯誤，請確認網路是連通的。",   //15
                                    "查無此Email帳號，請確認Email正確後，再次按Login鈕。",   //16
                                    "Logout成功，請再次按離開鈕。",    //17
                                    "密碼正確。",                 //18
                                    "認證碼已經超出授權期間：\n", //19
                                    "現在不能使用，因為認證碼授權使用的時段是：", //20
                                    "認證碼的授權數量是",         //21
                                    "，目前已經額滿了。",         //22
                                    "授權日期有效。",             //23
                                    "授權碼OK。",                 //24
                                    "歡迎",                       //25
                                    "已經重複登入，必須由公司處理後，才能使用，請與公司連絡。", //26
                                    "您的帳號還沒有開通授權使用此軟體。", //27
                                    "您的帳號開通授權不是此軟體，是其他軟體。", //28
                                    "授權日期已經過期，請與公司連絡。", //29
                                    "密碼不正確。",               //30
                                    "請選取測驗",                 //31
                                    "OK",                         //32
                                    "離開",                       //33
                                    "題目:",                      //34
                                    "答題區(",                    //35
                                    "送出此答案",                 //36
                                    "對:",                        //37
                                    "題  錯:",                    //38
                                    "題  第",                     //39
                                    "題",                         //40
                                    "停止測驗",                   //41
                                    "下一測驗",                   //42
                                    "看成績",                     //43
                                    "查答案請選取測驗",           //44
                                    "題目:第",                    //45
                                    "只看答錯的",                 //46
                                    "本題",                       //47
                                    "答對。",                     //48
                                    "答錯。",                     //49
                                    "答案是:",                    //50
                                    "您的回答是:",                //51
                                    "上一題",                     //52
                                    "已經是第1題",                //53
                                    "下一題",                     //54
                                    "已是最後一題",               //55
                                    "測驗:[",                     //56
                                    "測評系統",                   //57
                                    "\n測驗",                     //58
                                    "成績:",                      //59
                                    "，使用時間:",                //60
                                    "沒做完100題，成績:0，使用時間:", //61
                                    "沒有選取。",                 //62
                                    "\n總成績:",                  //63
                                    "\n總使用時間:",              //64
                                    "總成績",                     //65
                                    "查答案",                     //66
                                    "離開本畫面成績將清除。\n",   //67
                                    "成績上傳失敗!請先確認網路正常連網，然後按下【再上傳成績】鈕，若登入後台(Goto server)\n發現成績未成功上傳時，請監考員協助將儲存於本軟體安裝所在位置的成績畫面檔案留存備查。\n(檔名：科目+日期+考生名+時間)", //68
                                    "成績上傳成功!",              //69
                                    "，估計單詞量:",              //70
                                    "網路有點慢、或沒連網，請再按一次Login後，等5秒試試看。", //71
                                    "免費試用",                   //72
                                    "手機號:",                    //73
                                    "Email:",                     //74
                                    "密碼:",                      //75
                                    "姓名:",                      //76
                                    "請輸入下列資料",             //77
                                    "完成註冊可獲得免費三天試用。", //78
                                    "註冊",                       //79
                                    "不可是空的",                 //80
                                    "註冊成功，已經同時開通[相同等級]的[測評]與[學評]系統，請開始使用本系統", //81
                                    "註冊失敗，可能是手機號、email已經有人註冊過，請更正後，重新註冊。", //82
                                    "網路商店",                   //83
                                    "教學影片",                   //84
                                    "加公司的LINE",                 //85
                                    "必須全部是數字，且至少10個數字。",    //86
                                    "題",                         //87
                                    "網路有點慢、或沒連網，造成連網失敗。", //88
                                    "還剩:", // 89
                                    "用了:", // 90
                                    "您機器上的[已學單詞總數+已刪除單詞數]=", // 91
                                    ",與後台的數值不同，請將此畫面截圖下來，傳給公司，為您解決此問題。", // 92
                                    "找不到學習紀錄檔案", // 93
                                    "。若是第一次使用，請執行初始化。", // 94
                                    "天後複習", // 95
                                    "維護功能", // 96
                                    "初始化", // 97
                                    "備份學習資料", // 98
                                    "備份完成!", // 99
                                    "還原學習資料", // 100
                                    "沒有備份資料，無法還原!", // 101
                                    "還原完成!", // 102
                                    "題，成績:0", // 103
                                    "您確定要初始化嗎?", // 104
                                    "確定初始化", // 105
                                    "初始化完成!", // 106
                                    "刪除1K單詞表", // 107
                                    "1K單詞表已經刪除!", // 108
                                    "恢復所有刪除單詞", // 109
                                    "已經恢復所有刪除單詞!", // 110
                                    "數量:", // 111
                                    "產生已學詞數", // 112
                                    "您設定的數值不合理，不可大於", // 113
                                    "完成產生已學詞數!", // 114
                                    "聽音速讀", //115
                                    "刪掉這詞", // 116
                                    "上一詞", //117
                                    "第一詞", // 118
                                    "下一詞", // 119
                                    "最後一詞", // 120
                                    "測驗", // 121
                                    "學新詞彙", // 122
                                    "智慧複習", // 123
                                    "已經無新詞彙", // 124
                                    "無需複習", // 125
                                    "已學數量:", // 126
                                    "需複習量:", // 127
                                    "已刪除量:", // 128
                                    "每批數量:", // 129
                                    "調出已經刪掉的詞", // 130
                                    "維護", // 131
                                    "學習場", // 132
                                    "答題區(", // 133
                                    "),題數:", // 134
                                    ",練習次數:", // 135
                                    "練習結束，請進行測驗。", // 136
                                    "答錯，請重新輸入。", // 137
                                    "Logout失敗，請確認網路是連通的，再次按離開鈕。", // 138
                                    "秒數:", // 139
                                    ">>", // 140
                                    "保存密碼", // 141
                                    "送出此答案", // 142 Enter 驗證碼用
                                    "本測驗結束，返回最後一題畫面後，\n請按「下一測驗」或「看成績」鈕進入下一項測驗。", // 143
                                    "看答案", // 144
                                    "請看答案!", // 145
                                    "第", // 146
                                    ",連", // 147
                                    "題無人錯", // 148
                                    "請作答!", // 149
                                    "請停止作答!", // 150
                                    "長度=", // 151
                                    "(全部)", // 152
                                    "(本級)", // 153
                                    "授權碼長度不足，請將此畫面截圖下來，傳給公司，為您解決此問題。", // 154
                                    "您確定放棄本次所有成績不上傳嗎？任何一項選取的測驗沒有完成100題的測驗時，視為非正式測驗，成績將不會上傳。", // 155
                                    "是", // 156
                                    "否",  // 157
                                    "請先於上方答題區按一下，再開始輸入英文詞彙，\n作答完成後按「送出此答案」鈕、或按下鍵盤的Enter鍵。\n按下F10鍵可唸出聲音。", //158
                                    "再上傳成績", //159
                                    "通過", //160
                                    "<color=red>未通過</color>", //161
                                    "<color=red>恭喜您通過", //162
                                    "拼寫(Spelling)", //163
                                    "能力檢測!!", // 164
                                    "請儘速與本檢定各區服務代表聯繫繳費申請證書。</color>", // 165
                                    "分(滿分100分)", // 166
                                    "分(滿分600分)", // 167
                                    "返回選擇畫面後，將無法再查看本次測驗的作答內容，您確定要結束本功能嗎?", // 168
                                    "沒有選做", // 169
                                    "成績上傳失敗！請先確認網路正常連線，然後按下【再上傳成績】鈕重新上傳。",  // 170
                                    "Helps & Directions", // 171
                                    "您輸入的監考員email不存在。", // 172
                                    "考前再確認事項", //173
                                    "以上確認無誤",  // 174
                                    "證書姓名預覽：", // 175
                                    "考試科目/級別：", //176
                                    "(※若原報名註冊資料有誤需修正或有特殊需求者，請於考試當天速洽國際證書代辦單位提出【考生資料修正】申報作業。\n若未提出則視同不需修正，成績通過且已繳費者將依照上列資料核發證書，後續如需修改姓名將另收取手續費。)", //177
                                    "考後離場前再確認事項", //178
                                    "1.後台Server今日接收的正式檢定成績如下：", //179
                                    "★若與剛才的檢定成績不符，請務必向監考員反映，以免成績遺失無法認列申請證書。", //180
                                    "成績我已確認完畢，有疑慮處已向監考員反映！", //181
                                    "2.成績通過且繳費申請證書者請留意：",//182
                                    "★若原報名註冊資料有誤需修正或有特殊需求者，請於考試當天速洽國際證書代辦單位提出申報作業。", //183
                                    "是，我已了解！",//184
                                    "Goto Server自行檢核成績", //185
                                    "查無成績", //186
                                    "個人資料使用授權", //187
                                    "我已瞭解並同意授權", //188
                                    "一、",  //189
                                    "二、", //190
                                    "三、", //191
                                    "本人同意授權貴公司、辦理檢定單位、就讀學校、就讀補習班、父母、師長使用個人相關資料，辦理或運用於英文(如背單字、詞彙、句型、對話、其它等)或計算機等與其它專業類別的檢定、測驗、比賽、學習、評比、研究分析等活動之註冊、各項訊息通知、文件製作等所需一切必要及相關業務。", //192
                                    "貴公司應對上揭本人個人資料保密，除非經過本人允許才能公開或符合以下情況：\n1.經由合法公開的途徑。\n2.為免除本人生命、身體、健康、自由或財產上之危險。\n3.為保護或防衛活動相關人員或第三人的權益。\n4.為保護本活動各相關單位或其他單位之權益。",//193
                                    "貴公司應擔保絕不會意圖不法之所有任意出售、交換、或出租任何本人個人資料給其他團體、個人或私人企業。但有下列情形或類似之情形者，則可以提供：\n1.配合活動相關職權機關依職務需要之調查或使用。\n2.基於善意相信揭露為法律需要。\n3.為維護和改進活動服務而用於管理或保存。", //194
                                    "1.請先選取測驗字數", //195
                                    "2.請確認測驗項目", //196

                                    string.Empty};
    /// <summary>
    /// One more than the number of items per test: GenItems stops after mypicknum - 1 = 100 items,
    /// EndofTestX pads each test's counts to 100, and numWdLearn is set to 100 from it.
    /// </summary>
    public static int mypicknum = 101;
    /// <summary>
    /// Each of the ten arrays passed to dicwords has myint = 6515 slots; GenItems reads engword and
    /// avoiditems and writes xused and xtxused through mydic.
    /// </summary>
    public static dicwords mydic = new dicwords(new int[myint], new int[myint], new int[myint], new string[myint], new string[myint], new string[myint], new string[myint], new string[myint], new bool[myint], new int[myint]);
    public static dicwords mydic2 = new dicwords(new int[myint], new int[myint], new int[myint], new string[myint], new string[myint], new string[myint], new string[myint], new string[myint], new bool[myint], new int[myint]);
    /// <summary>
    /// Each of the twelve arrays gets 6 * mypicknum = 606 slots.
    /// </summary>
    public static pickeditems mypick = new pickeditems(new int[6 * mypicknum], new int[6 * mypicknum], new bool[6 * mypicknum], new string[6 * mypicknum], new int[6 * mypicknum], new string[6 * mypicknum], new int[6 * mypicknum], new string[6 * mypicknum], new int[6 * mypicknum], new string[6 * mypicknum], new int[6 * mypicknum], new string[6 * mypicknum]);
    /// <summary>
    /// Number of items generated so far; GenItems only generates while it is between 0 and 99 and
    /// increments it after each item, and it is never reset in this class.
    /// </summary>
    public static int xitem = 0;
    /// <summary>
    /// Layout after GenItems runs in non-pk mode: slot 0 holds the target word index, slots 1 to 4
    /// hold the four choices with the target in one of them, and slot 5 holds the position (1 to 4)
    /// of the correct choice.
    /// </summary>
    public static int[] myoptions = {-1, 0, 0, 0, 0, -1};
    public static bool[] toggleTxt = { true, true, true, true, true, true, true };
    public static bool[] RanktoggleTxt = { true, true, true, true, true, true };
    /// <summary>
    /// Score table of 3 rows by 7 test indices: EndofTestX treats rows 0 and 1 as counts that
    /// should add up to 100 and pads row 1, and writes elapsed seconds into row 2.
    /// </summary>
    public static int[,] oxs = new int[3, 7];
    /// <summary>
    /// Seconds left in the current test; EndofTestX subtracts it from timeLimit to get elapsed
    /// time, and CalTimeStr shows it while the test runs.
    /// </summary>
    public static float timeRemaining = 0.0f;
    public static bool anaFlag = false;
    public static bool upLoadFlag = false;

    public static string selectRankName = string.Empty;
    public static string myServerDate = string.Empty;
    public static string myServerTime = string.Empty;
    public static string myUserName = string.Empty;
    public static string myEngLastNm = string.Empty;
    public static string myEngFirstNm = string.Empty;
    public static string myNmFmt = string.Empty;
    public static string stringOfEmail = string.Empty;
    public static string stringOfPwd = string.Empty;
    public static string atxt1 = string.Empty; //驗證碼
    public static string atxt2 = string.Empty; //監考員帳號
    public static string atxt3 = string.Empty; //身份證末碼5碼
    public static int xmode = 0; //有戴沒戴隱形眼鏡切換
    public static string myPermit_ID = string.Empty;
    public static int LoginSuccessFlag = 0;
    /// <summary>
    /// Yes/No dialog state: DoWindow2 clears MyYNdiag when either button is pressed and leaves
    /// MyYesBtn true only when Yes was the button pressed.
    /// </summary>
    public static bool MyYNdiag = false;
    public static bool MyYesBtn = false;
    /// <summary>
    /// Cleared by DoWindow1 when its single button is pressed.
    /// </summary>
    public static bool MyMsgBox;
    public static string PKAuth;

    /// <summary>
    /// Computed once at static initialization from mypicknum (101 - 1 = 100); changing mypicknum
    /// later does not update it.
    /// </summary>
    public static int numWdLearn = mypicknum - 1;

    /// <summary>
    /// Design resolution; all window rectangles below are computed from these constants rather than
    /// from the real screen size.
    /// </summary>
    public static float baseW = 1024f;
    public static float baseH = 768f;
    public static Vector2 scale;
    /// <summary>
    /// Filled in by AdjScale.
    /// </summary>
    public static Vector2 pivotPoint;

    public static string serverBaseAddr = "https://www.vqtest-tw.example";
    public static string serverBaseAddrSC = "https://www.vqtest-cn.example/site2";
    public static string HelpBaseAddr = "http://www2.vqtest-world.example/directions/VQC_directions2-cht.php";
    public static string HelpBaseAddrSC = "http://www2.vqtest-world.example/directions/VQC_directions2-chs.php";
    /// <summary>
    /// This and the other endpoint strings are concatenated once at static initialization, so
    /// assigning a new serverBaseAddr at runtime does not change them. serverBaseAddr is declared
    /// above them, so it is already set when they are built.
    /// </summary>
    public static string serverAddr = serverBaseAddr+"/VQScore010";
    public static string LoginURL = serverBaseAddr + "/testing/loginget5th.php";
    public static string LoginURL2 = serverBaseAddr + "/VQScore/getdatetime.php";
    public static string LogoutURL = serverBaseAddr + "/testing/loginOnline.php";

    public static string getCertURL = serverBaseAddr + "/testing/getCertData.php";
    public static string saveCertURL = serverBaseAddr + "/testing/saveCertData.php";
    public static string getLastScoreURL = serverBaseAddr + "/testing/getLastScore.php";
    public static string SetUserAgreeURL = serverBaseAddr + "/testing/SetUserAgree.php";

    public static Color myBlue = new Color32(7, 84, 112, 255);
    public static Color mycolor2 = new Color32(1, 121, 209, 255);
    public static Color mycolor3 = new Color32(2, 2, 2, 255);
    public static Color mycolor4 = new Color32(82, 82, 82, 255);
    public static Color mycolor5 = new Color32(163, 54, 0, 255);
    public static Color mycolor6 = new Color32(7, 7, 7, 255);
    public static Color mycolor7 = new Color32(170, 227, 227, 255);

    public static string WebStoreAddr = "http://www.pcstore.com.tw/examplestore/";
    public static string WebVideoAddr = @"https://www.youtube.com/results?search_query=example+vocabulary+course";
    public static string ChatAddr = "http://line.me/ti/p/EXAMPLE_ID";
    public static string SaveScoreURL = serverBaseAddr + "/VQScore/scoresave10.php";

    public static string saveRegURL = serverBaseAddr + "/testing/regsave.php";

    public static Texture2D aa1;
    public static Texture2D aa2;
    public static Texture2D aa3;
    public static Texture2D aa4;
    public static Texture2D aa5;
    public static Texture2D aa6;

    public static bool WantToLogut;

    public static int CutDict = 0; //buttom 0,1,2

    //開啟window
    public static bool[] MydoWindow = new bool[6];
    /// <summary>
    /// Texts shown by DoWindow0; index 0 of MydoWindow shows xtarget, and indexes 1 to 4 show
    /// xoopt1 to xoopt4.
    /// </summary>
    public static string xtarget; //[單詞]window
    public static string xoopt1; //[選項1]點選window
    public static string xoopt2; //[選項2]點選window
    public static string xoopt3; //[選項3]點選window
    public static string xoopt4; //[選項4]點選window

    //For 監考另存分數暫存
    public static int LastScrt1;
    public static int LastScrt2;
    public static int LastScrt3;
    public static int LastScrt4;
    public static int LastScrt5;
    public static int LastScrt6;
    public static string LastScrSpt;
    public static int myinttmp;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame

    void Update()
    {

    }

    /// <summary>
    /// Picks the next question item and returns true, or returns false once 100 items have been
    /// made (xitem reaches mypicknum - 1). It marks the chosen target as used so it is not picked
    /// again. For non-pk items it also picks three distinct distractors and shuffles the target
    /// into one of four choice slots of myoptions. The do-while loops repeat until an acceptable
    /// index turns up.
    /// </summary>
    public bool GenItems(bool pk, int testnum)
    {
        if (xitem < mypicknum - 1 && xitem >= 0)
        {
            // With a large dictionary, a chosen word is marked in xused and so excluded for all
            // later tests. With a small one, a word is marked in xtxused with the test number, so
            // it is only excluded within the same test and can appear again in another.
            if (myint > 800)
            {
                do
                {
                    // Unity's integer Random.Range excludes its upper bound, so j falls in 1 to
                    // myint - 2 (1 to 6513 with myint = 6515); index 0 and the last index are
                    // never drawn.
                    j = UnityEngine.Random.Range(1, myint - 1);
                    // In pk mode a word that has a non-empty avoid list is skipped by marking it
                    // used, which also ends up excluding it permanently.
                    if (pk && mydic.avoiditems[j] != String.Empty)
                    {
                        mydic.xused[j] = true;
                    }
                    //若單詞只有2個字母時，不選出來，也不唸
                    if (mydic.engword[j].Length < 3 || mydic.engword[j] == mydic.engword[j].ToUpper())
                    {
                        // A word equal to its own ToUpper(), such as an all-capital abbreviation,
                        // is rejected here as well.
                        mydic.xused[j] = true;
                    }
                } while (mydic.xused[j]);


            }
            else
            { // myint < 800 	

                do
                {
                    j = UnityEngine.Random.Range(1, myint - 1);
                    if (pk && mydic.avoiditems[j] != String.Empty)
                    {
                        mydic.xused[j] = true;
                    }
                    //若單詞只有2個字母時，不選出來，也不唸
                    if (mydic.engword[j].Length < 3 || mydic.engword[j] == mydic.engword[j].ToUpper())
                    {
                        // In this branch a rejected word is marked with the current test number,
                        // which keeps the loop going and excludes that word for the rest of this
                        // test.
                        mydic.xtxused[j] = testnum;
                    }
                } while (mydic.xtxused[j] == testnum);


            }

            // Both markers are set for the accepted target, so it is excluded by either branch's
            // loop on later calls.
            mydic.xused[j] = true;
            mydic.xtxused[j] = testnum;

            // Slot 0 keeps the target index even after the shuffle below, so callers can find the
            // answer there.
            myoptions[0] = j;
            // Read before the distractor loops, which overwrite j.
            targetAvoidStr = mydic.avoiditems[j];

            if (!pk)
            {
                // Each distractor loop redraws until the index differs from the target and from
                // every distractor already chosen, and until its English word does not occur in
                // the target's avoid string. The three distractors are therefore always distinct.
                do
                {
                    j = UnityEngine.Random.Range(1, myint - 1);
                } while (myoptions[0] == j || targetAvoidStr.Contains(mydic.engword[j]));
                myoptions[1] = j;

                do
                {
                    j = UnityEngine.Random.Range(1, myint - 1);
                } while (myoptions[0] == j || myoptions[1] == j || targetAvoidStr.Contains(mydic.engword[j]));
                myoptions[2] = j;

                do
                {
                    j = UnityEngine.Random.Range(1, myint - 1);
                } while (myoptions[0] == j || myoptions[1] == j || myoptions[2] == j
                   || targetAvoidStr.Contains(mydic.engword[j]));
                myoptions[3] = j;

                i = UnityEngine.Random.Range(1, 5);
                myoptions[4] = myoptions[i];
                myoptions[i] = myoptions[0];
                myoptions[5] = i;
            }

            // Incremented for pk and non-pk items alike.
            xitem++;
            return true;
        }
        else
        {
            return false;
        }
    } // end of GenItems

    /// <summary>
    /// Finalizes test tt once xEnd is set: it stores the elapsed seconds in oxs[2, tt] and forces
    /// the two count rows to add up to 100.
    /// </summary>
    public void EndofTestX(int tt)
    {
        if (xEnd)
        {
            // Example: test 1 has a limit of 1200 s; if 300 s remain, 900 s is stored.
            oxs[2, tt] = (int)(timeLimit[tt] - timeRemaining); //耗時秒數

            //測驗沒有滿100題
            if (oxs[0, tt] + oxs[1, tt] != mypicknum - 1)
            {
                // Example: 60 right and 20 wrong gives d = 100 - 80 = 20, so the wrong count
                // becomes 40 and the unanswered items count as wrong. If the counts add up to more
                // than 100, d is negative and row 1 is reduced until the sum is exactly 100.
                int d = (mypicknum - 1) - (oxs[0, tt] + oxs[1, tt]);
                oxs[1, tt] = oxs[1, tt] + d;               
            }
        }
    }

    /// <summary>
    /// Builds the timer label: while the test runs it pairs StrTable[1] with the live
    /// timeRemaining, and after the end it pairs StrTable[2] with the elapsed seconds that
    /// EndofTestX stored for test ttnum. Formatting is left to xTimer.timeStr.
    /// </summary>
    public string CalTimeStr(HHFtimer xTimer, int ttnum)
    {
        
        if(!xEnd)
        {
            return StrTable[1] + xTimer.timeStr(timeRemaining);
        }
        else
        {
            return StrTable[2] + xTimer.timeStr(oxs[2, ttnum]);

        }
    }

    /// <summary>
    /// Rebuilds a date from fixed positions: the year is taken from characters 0 to 3, the month
    /// from 5 to 6 and the day from 8 to 9, so whatever separators sit at positions 4 and 7 are
    /// ignored. For an input shaped yyyy-mm-dd, xdef "/" gives yyyy/mm/dd and xdef "" gives
    /// yyyymmdd. Any other xdef returns an empty string, and an input shorter than 10 characters
    /// makes Substring throw ArgumentOutOfRangeException.
    /// </summary>
    public string ChangeDateFormat(string inputDate, string xdef)
    {
        string returnStr = string.Empty;
        switch (xdef)
        {
            case "-":
                returnStr = inputDate.Substring(0, 4) + "-" + inputDate.Substring(5, 2) + "-" + inputDate.Substring(8, 2);
                break;
            case "/":
                returnStr = inputDate.Substring(0, 4) + "/" + inputDate.Substring(5, 2) + "/" + inputDate.Substring(8, 2);
                break;
            case "":
                returnStr = inputDate.Substring(0, 4) + inputDate.Substring(5, 2) + inputDate.Substring(8, 2);
                break;
            default:
                returnStr = string.Empty;
                break;
        }

        return returnStr;
    }

    /// <summary>
    /// Derives the GUI scale from the real screen height against the 768 design height. The
    /// horizontal scale is capped at 1, so layouts shrink on small screens but never widen.
    /// Example: a height of 1080 gives y = 1.40625 and x = 1, while a height of 600 gives 0.78125
    /// for both.
    /// </summary>
    public void AdjScale()
    {
        scale.y = Screen.height / baseH;

        if (scale.y > 1)
        {
            scale.x = 1f;
        }
        else
        {
            scale.x = scale.y;
        }

        // myScreenW / 2 is integer division, so an odd width is rounded down before the conversion
        // to float.
        pivotPoint = new Vector2(myScreenW / 2, 0);

    }

    /// <summary>
    /// All three popups share one rectangle: two thirds of the 1024x768 design area, centred, which
    /// is x 170.67, y 128, width 682.67, height 512. Each uses a different window ID (0, 1, 2), so
    /// IMGUI can show them at the same time without conflict. These calls draw only when made from
    /// an OnGUI pass.
    /// </summary>
    public void myDrawYNWin()
    {
        GUI.Window(2, new Rect(baseW / 6, baseH / 6, baseW * 2 / 3, baseH * 2 / 3), DoWindow2, string.Empty);
    }

    public void myDrawWinMsg()
    {
        GUI.Window(1, new Rect(baseW / 6, baseH / 6, baseW * 2 / 3, baseH * 2 / 3), DoWindow1, string.Empty);
    }

    /// <summary>
    /// Draws the word/option popup only while one of flags 0 to 4 is set; flag 5 alone does not
    /// open it.
    /// </summary>
    public void myDrawWin()
    {
        if (MydoWindow[0] || MydoWindow[1] || MydoWindow[2]
        || MydoWindow[3] || MydoWindow[4])
        {
            GUI.Window(0, new Rect(baseW / 6, baseH / 6, baseW * 2 / 3, baseH * 2 /3 ), DoWindow0, string.Empty);
        }
    }

    /// <summary>
    /// Passing 5 matches none of the indexes 0 to 4 that ResetAllmyWin loops over, so every popup
    /// flag is cleared and none is toggled.
    /// </summary>
    public void myCloseWin()
    {
        ResetAllmyWin(5);
    }

    /// <summary>
    /// Shows the text that belongs to the open popup flag in large, wrapped, blue text at
    /// window-local coordinates.
    /// </summary>
    public void DoWindow0(int windowID)
    {
        string tmps = string.Empty;
        GUIStyle labelStyle = new GUIStyle();

        labelStyle.normal.textColor = myBlue;
        labelStyle.alignment = TextAnchor.UpperLeft;
        labelStyle.fontSize = 30;
        labelStyle.wordWrap = true;

     
        // The checks run in order without else, so if several flags were set the highest index
        // would win; ResetAllmyWin keeps at most one of them set.
        if (MydoWindow[0])
        {
            tmps = xtarget;
        }
        if (MydoWindow[1])
        {
            tmps = xoopt1;
        }
        if (MydoWindow[2])
        {
            tmps = xoopt2;
        }
        if (MydoWindow[3])
        {
            tmps = xoopt3;
        }
        if (MydoWindow[4])
        {
            tmps = xoopt4;
        }

        GUI.Label(new Rect(5, 10, 580, 700), tmps, labelStyle);
    }//end do window0

    /// <summary>
    /// Toggles popup x and clears the other popups. Example: with flag 2 already true,
    /// ResetAllmyWin(2) leaves all five false (close); with it false, only flag 2 ends up true
    /// (open).
    /// </summary>
    public void ResetAllmyWin(int x)
    {
        for(int i = 0; i <= 4; i++)
        {
            if(i == x)
            {
                MydoWindow[i] = !MydoWindow[i];
            }
            else
            {
                MydoWindow[i] = false;
            }
        }
    }

    /// <summary>
    /// Message popup: shows myMsg centred, with a single button labelled StrTable[0] that clears
    /// MyMsgBox.
    /// </summary>
    public void DoWindow1(int windowID)
    {
        GUIStyle labelStyle = new GUIStyle();

        // The x position is 341.33 - 100, which centres the 200-wide button in the 682.67-wide
        // window; the y position 512 - 80 = 432 places it below the 432-high label area.
        if (GUI.Button(new Rect(baseW*2 / 6 - 100, baseH*2 / 3 - 80, 200, 50), pubvar.StrTable[0]))
        {
            MyMsgBox = false;
        }

        labelStyle.normal.textColor = myBlue;
        labelStyle.alignment = TextAnchor.MiddleCenter;
        labelStyle.fontSize = 28;
        labelStyle.wordWrap = true;

        GUI.Label(new Rect(10, 10, baseW*2 / 3 - 20, baseH*2 / 3 - 80), myMsg, labelStyle);
    }

    /// <summary>
    /// Yes/No popup showing myMsg. Each draw pass starts by clearing MyYesBtn, so it reads true
    /// only after a pass in which Yes was clicked. Both buttons close the dialog by clearing
    /// MyYNdiag.
    /// </summary>
    public void DoWindow2(int windowID)
    {
        GUIStyle labelStyle = new GUIStyle();

        MyYesBtn = false;

        // The two 150-wide buttons leave three equal gaps of (682.67 - 300) / 3 = 127.56; the
        // second button starts at 2 * 127.56 + 150 = 405.1.
        if (GUI.Button(new Rect((baseW*2 / 3 - 300) / 3, baseH*2 / 3 - 110, 150, 80), pubvar.StrTable[156]))
        {
            MyYesBtn = true;
            MyYNdiag = false;
        }

        if (GUI.Button(new Rect((baseW*2 / 3 - 300) * 2 / 3 + 150, baseH*2 / 3 - 110, 150, 80), pubvar.StrTable[157]))
        {
            MyYesBtn = false;
            MyYNdiag = false;
        }


        labelStyle.normal.textColor = myBlue;
        labelStyle.alignment = TextAnchor.UpperLeft;
        labelStyle.fontSize = 32;
        labelStyle.wordWrap = true;

        GUI.Label(new Rect(30, 30, baseW * 2 / 3 - 80, baseH*2 / 3 - 120), myMsg, labelStyle);
    }

    /// <summary>
    /// Coroutine, so it has to be run with StartCoroutine. It first posts the email, the online
    /// value tmp, checksum and the server date to LogoutURL and waits for the reply. On error it
    /// clears WantToLogut and sets myMsg to the network-failure text. It then continues in either
    /// case.
    /// </summary>
    public IEnumerator LoginOnline(string tmp) {
        WWWForm form3 = new WWWForm();
        form3.AddField("email", stringOfEmail);
        form3.AddField("online", tmp);
        form3.AddField("chknum", pubvar.checksum.ToString());
        form3.AddField("usedDate", myServerDate);
        WWW www3 = new WWW(LogoutURL, form3);

        yield return www3;


        if (www3.error != null)
        {
            WantToLogut = false;
            myMsg = StrTable[88];
        }

        // The exam code (atxt1) and its used count go to saveCertURL only on the first call. The
        // flag is set once that request finishes, whether or not it reported an error, so this
        // method does not resend it.
        if (yusedQtyFlag == 0)
        {
            WWWForm form4 = new WWWForm();
            form4.AddField("xid", atxt1);
            form4.AddField("xQty", xusedQty);
            WWW www4 = new WWW(saveCertURL, form4);
            yield return www4;
            if (www4.error != null)
            {
                myMsg = StrTable[88];
            }

            yusedQtyFlag = 1;
        }

    }//end of LoginOnline


}
