/*
 * Agreement screen: shows three numbered paragraphs and one tick box that must be checked before
 * accepting. Accepting starts SetUserAgreeSub, which posts the stored email to
 * pubvar.SetUserAgreeURL. In the same click it loads the next scene, chosen by pubvar.xmode. Start
 * sets the fixed label styles once, and OnGUI redraws everything each frame.
 */
using UnityEngine;
using System.Collections;

public class UserAgree : MonoBehaviour
{
	pubvar helper = new pubvar();
	public GUISkin testGUIskin;
	public Texture2D specIcon;
	public Texture2D p2Texture;
	private GUIStyle guiStyle = new GUIStyle();
	private GUIStyle guiSty2 = new GUIStyle();
	private GUIStyle guiSty3 = new GUIStyle();
	private bool mychkbox;
	
	// Use this for initialization
	void Start()
	{
		pubvar.myScreenW = Screen.width;
		helper.AdjScale();
		mychkbox = false;
		guiStyle.wordWrap = false;
		guiStyle.normal.textColor = pubvar.myBlue;
		guiSty2.fontSize = 20;
		guiSty2.wordWrap = true;
		guiSty2.normal.textColor = pubvar.myBlue;
		guiSty3.fontSize = 32;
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
		// Rebinds guiSty3 to the skin's button style every frame, so buttons use that style's
		// settings.
		guiSty3 = GUI.skin.button;
		GUI.DrawTexture(new Rect(0, 0, pubvar.baseW, pubvar.baseH), p2Texture);
		GUI.DrawTexture(new Rect(910, 70, 60, 60), specIcon);
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 28;
		GUI.Label(new Rect(250, 55, 600, 40), pubvar.myTitle + pubvar.StrTable[57] + "\n" + pubvar.myTitle2, guiStyle);
		
		guiStyle.alignment = TextAnchor.MiddleLeft;
		guiStyle.fontSize = 30;
		GUI.Label(new Rect(430, 105, 550, 40), pubvar.StrTable[187], guiStyle);
		
		GUI.Label(new Rect(40, 160, 40, 30), pubvar.StrTable[189], guiSty2);
		GUI.Label(new Rect(80, 160, 900, 80), pubvar.StrTable[192], guiSty2);
		
		GUI.Label(new Rect(40, 250, 40, 30), pubvar.StrTable[190], guiSty2);
		GUI.Label(new Rect(80, 250, 900, 100), pubvar.StrTable[193], guiSty2);
		
		GUI.Label(new Rect(40, 380, 40, 30), pubvar.StrTable[191], guiSty2);
		GUI.Label(new Rect(80, 380, 900, 100), pubvar.StrTable[194], guiSty2);
		
		mychkbox = GUI.Toggle(new Rect(80, 530, 40, 40), mychkbox, pubvar.StrTable[188], testGUIskin.customStyles[0]);
		
		// The accept button exists only while the box is ticked.
		if (mychkbox && GUI.Button(new Rect(208, 625, 200, 50), pubvar.StrTable[32], guiSty3))
		{
			StartCoroutine(SetUserAgreeSub());
			// xmode 2 leads to ConfirmScene; any other value leads to selecttestScene.
			if (pubvar.xmode == 2) Application.LoadLevel("ConfirmScene");
			else Application.LoadLevel("selecttestScene");
		}
		
		if (GUI.Button(new Rect(616, 625, 200, 50), pubvar.StrTable[0], guiSty3))
		{
			Application.LoadLevel("MainScene");
		}

		pubvar.LowTitle2(guiStyle);
	}
	
	/// <summary>
	/// Only waits for the post to finish; the reply is not read.
	/// </summary>
	IEnumerator SetUserAgreeSub()
    {
        WWWForm form = new WWWForm();
    	form.AddField("email", pubvar.stringOfEmail);

    	WWW www = new WWW(pubvar.SetUserAgreeURL, form);
    	yield return www;
    }
	
}
