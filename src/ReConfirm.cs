/*
 * Final confirmation screen: shows the last recorded scores and requires two tick boxes before any
 * navigation onward. Start launches FinalScoreCode.getLastScore as a coroutine on this component.
 * OnGUI rebuilds the score text every frame from pubvar.LastScrt1-6 and LastScrSpt, so values that
 * arrive later are picked up.
 */
using UnityEngine;

public class ReConfirm : MonoBehaviour
{
	public GUISkin testGUIskin;
	public Texture2D specIcon;
	public Texture2D p2Texture;
	private pubvar helper = new pubvar();
	/// <summary>
	/// Used only for its getLastScore coroutine, which runs through this component's
	/// StartCoroutine.
	/// </summary>
	private FinalScoreCode finalScore = new FinalScoreCode();
	private string LastScoreStr;
	private bool mychkbox;
	private bool mychkbox2;
	private GUIStyle guiStyle = new GUIStyle();
	private GUIStyle guiSty2 = new GUIStyle();
	private GUIStyle guiSty3 = new GUIStyle();
	
	// Use this for initialization
	void Start()
	{
		pubvar.myScreenW = Screen.width;
		helper.AdjScale();
		mychkbox = false;
		mychkbox2 = false;
		StartCoroutine(finalScore.getLastScore());
	}
	
	void OnApplicationQuit()
	{
		Application.CancelQuit();
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	void Awake()
	{
    }
	
	void OnGUI()
	{
		GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);
		GUI.skin = testGUIskin;
		GUI.DrawTexture(new Rect(0, 0, pubvar.baseW, pubvar.baseH), p2Texture);
		GUI.DrawTexture(new Rect(910, 70, 60, 60), specIcon);
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 28;
		guiStyle.wordWrap = false;
		guiStyle.normal.textColor = pubvar.myBlue;
		GUI.Label(new Rect(250, 55, 600, 40), pubvar.myTitle + pubvar.StrTable[57] + "\n" + pubvar.myTitle2, guiStyle);
		
		guiStyle.alignment = TextAnchor.MiddleLeft;
		guiStyle.fontSize = 30;
		
		guiSty2.fontSize = 20;
		guiSty2.normal.textColor = Color.red;
		
		GUI.Label(new Rect(400, 105, 550, 40), pubvar.StrTable[178], guiStyle);
		GUI.Label(new Rect(40, 155, 550, 40), pubvar.StrTable[179], guiStyle);
		
		// The sentinels -2 and -1 are tested first so they are never listed or summed as scores.
		if (pubvar.LastScrt1 == -2) LastScoreStr = pubvar.StrTable[15];
		else if (pubvar.LastScrt1 == -1) LastScoreStr = pubvar.StrTable[186];
		else
		{
			LastScoreStr = pubvar.StrTable[121] + "1=" + pubvar.LastScrt1 + ", ";
			LastScoreStr += pubvar.StrTable[121] + "2=" + pubvar.LastScrt2 + ", ";
			LastScoreStr += pubvar.StrTable[121] + "3=" + pubvar.LastScrt3 + ", ";
			LastScoreStr += pubvar.StrTable[121] + "4=" + pubvar.LastScrt4 + ", ";
			LastScoreStr += pubvar.StrTable[121] + "5=" + pubvar.LastScrt5 + ", ";
			LastScoreStr += pubvar.StrTable[121] + "6=" + pubvar.LastScrt6 + "";
			// Total of the six parts; for example 3, 4, 5, 2, 1 and 0 give 15.
			LastScoreStr += pubvar.StrTable[63] + (pubvar.LastScrt1 + pubvar.LastScrt2 + pubvar.LastScrt3
				+ pubvar.LastScrt4 + pubvar.LastScrt5 + pubvar.LastScrt6) + ", ";
			LastScoreStr += pubvar.StrTable[64].Replace("\n", " ") + pubvar.LastScrSpt;
		}
		
		GUI.Label(new Rect(40, 215, 550, 40), LastScoreStr, guiStyle);
		GUI.Label(new Rect(40, 290, 550, 40), pubvar.StrTable[180], guiSty2);
		mychkbox = GUI.Toggle(new Rect(40, 320, 40, 40), mychkbox, pubvar.StrTable[181], testGUIskin.customStyles[0]);
		GUI.Label(new Rect(40, 380, 550, 40), pubvar.StrTable[182], guiStyle);
		
		GUI.Label(new Rect(40, 440, 550, 40), pubvar.StrTable[183], guiSty2);
		mychkbox2 = GUI.Toggle(new Rect(40, 520, 40, 40), mychkbox2, pubvar.StrTable[184], testGUIskin.customStyles[0]);
		
		// This binds the skin's button style itself, so the font size change affects the skin.
		guiSty3 = GUI.skin.button;
		guiSty3.fontSize = 32;
		// The continue buttons are drawn only while both boxes are ticked; unticking one hides
		// them on the next frame.
		if (mychkbox && mychkbox2)
		{
			// The analysis button also needs pubvar.anaFlag.
			if (pubvar.anaFlag && GUI.Button(new Rect(280, 625, 200, 50), pubvar.StrTable[66], guiSty3))
			{
				Application.LoadLevel("anasel");
			}
			if (GUI.Button(new Rect(40, 625, 200, 50), pubvar.StrTable[0], guiSty3))
			{
				// Clears columns 0 through 6 inclusive of all three oxs rows before returning to
				// test selection.
				for (int i= 0; i <= 6; i++) pubvar.oxs[0, i] = pubvar.oxs[1, i] = pubvar.oxs[2, i] = 0;
				Application.LoadLevel("selecttestScene");
			}
		}
		
		// Drawn regardless of the tick boxes.
		if (GUI.Button(new Rect(520, 625, 400, 50), pubvar.StrTable[185], guiSty3))
		{
			Application.OpenURL(pubvar.serverBaseAddr);
		}
		
		pubvar.LowTitle2(guiStyle);
	}
	
}
