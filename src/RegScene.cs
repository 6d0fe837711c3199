/*
 * Registration form whose four inputs live in static pubvar fields, so typed values outlast this
 * scene. OnGUI draws the fields and three buttons. The submit button runs the checks, builds
 * swCode and starts SaveRegToDB, which posts the form and reports the result through pubvar.myMsg.
 * The message label shows myMsg every frame.
 */
using UnityEngine;
using System.Collections;

public class RegScene : MonoBehaviour
{
	public GUISkin testGUIskin;
	pubvar helper = new pubvar();
	public string stringOfKeyin;
	
	private GUIStyle guiStyle = new GUIStyle();
	private GUIStyle guiStyle2 = new GUIStyle();
	private GUIStyle guiStyle3 = new GUIStyle();
	private string swCode;
	
	// Use this for initialization
	void Start()
	{
		helper.AdjScale();
		pubvar.myMsg = pubvar.StrTable[78];
	}
	
	void OnApplicationQuit()
	{
		Application.CancelQuit();
	}
    
	void Awake()
    {
    }
    
    void OnGUI()
	{
		GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);
		GUI.skin = testGUIskin;
		guiStyle.fontSize = 36;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(5, 5, pubvar.myScreenW, 40), pubvar.StrTable[77], guiStyle);
		guiStyle.alignment = TextAnchor.MiddleRight;
		GUI.Label(new Rect(5, 50, 120, 50), pubvar.StrTable[73], guiStyle);
		GUI.Label(new Rect(5, 105, 120, 50), pubvar.StrTable[74], guiStyle);
		GUI.Label(new Rect(5, 160, 120, 50), pubvar.StrTable[75], guiStyle);
		GUI.Label(new Rect(5, 215, 120, 50), pubvar.StrTable[76], guiStyle);
		guiStyle2 = GUI.skin.textField;
		guiStyle2.fontSize = 36;
		guiStyle2.alignment = TextAnchor.MiddleLeft;
		pubvar.atxt1 = GUI.TextField(new Rect(125, 50, pubvar.myScreenW - 10 - 120, 50), pubvar.atxt1, guiStyle2);
		pubvar.stringOfEmail = GUI.TextField(new Rect(125, 105, pubvar.myScreenW - 10 - 120, 50), pubvar.stringOfEmail, guiStyle2);
		// Masks input with '*' and caps it at 40 characters.
		pubvar.stringOfPwd = GUI.PasswordField(new Rect(125, 160, pubvar.myScreenW - 10 - 120, 50), pubvar.stringOfPwd, "*"[0], 40, guiStyle2);
		pubvar.atxt2 = GUI.TextField(new Rect(125, 215, pubvar.myScreenW - 10 - 120, 50), pubvar.atxt2, guiStyle2);
		guiStyle.fontSize = 28;
		guiStyle.wordWrap = true;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.normal.textColor = Color.red;
		GUI.Label(new Rect(0, 280, pubvar.myScreenW, 120), pubvar.myMsg, guiStyle);
		guiStyle.normal.textColor = pubvar.mycolor6;
		
		guiStyle3 = GUI.skin.button;
		guiStyle3.fontSize = 32;
		guiStyle3.alignment = TextAnchor.MiddleCenter;

		if (GUI.Button(new Rect((pubvar.myScreenW - (2 * pubvar.myScreenW / 3 + 5)) / 2, 515, pubvar.myScreenW / 3 * 2 + 5, 120),pubvar.StrTable[85], guiStyle3))
		{
			// Clears the first and last fields before opening pubvar.ChatAddr; email and password
			// are kept.
			pubvar.atxt1 = "";
			pubvar.atxt2 = "";
			Application.OpenURL(pubvar.ChatAddr);
		}
		if (GUI.Button(new Rect((pubvar.myScreenW - (2 * pubvar.myScreenW / 3 + 5)) / 2, 640, pubvar.myScreenW / 3, 120), pubvar.StrTable[0], guiStyle3))
		{
			pubvar.atxt1 = "";
			pubvar.atxt2 = "";
			Application.LoadLevel("MainScene");
		}
		
		if (GUI.Button(new Rect((pubvar.myScreenW - (2 * pubvar.myScreenW / 3 + 5)) / 2 + pubvar.myScreenW / 3 + 5, 640, pubvar.myScreenW / 3, 120), pubvar.StrTable[79], guiStyle3))
		{
			pubvar.myMsg = "";
			float f;
			// The first field must have at least 10 characters and parse as a float, so
			// "0912345678" passes and "12345abcde" fails.
			if (pubvar.atxt1.Length < 10 || !float.TryParse(pubvar.atxt1, out f)) pubvar.myMsg = pubvar.StrTable[73] + pubvar.StrTable[86];
			if (pubvar.atxt2.Length == 0) pubvar.myMsg = pubvar.StrTable[76] + pubvar.StrTable[80];
			// The checks run in order, and each failure overwrites myMsg. The last failing check
			// decides the message: an empty password outranks an email problem, which outranks an
			// empty name.
			if (pubvar.stringOfEmail == string.Empty || pubvar.stringOfPwd == string.Empty || pubvar.stringOfEmail.Contains(" ") || (pubvar.stringOfEmail.Contains("@") == false) || (pubvar.stringOfEmail.Contains(".") == false))
			{
				pubvar.myMsg = pubvar.StrTable[6];
			}
			if (pubvar.stringOfPwd.Length == 0) pubvar.myMsg = pubvar.StrTable[75] + pubvar.StrTable[80];
			
			// Saves and submits only when every check left myMsg empty.
			if (pubvar.myMsg == string.Empty)
			{
				// Stored before the request is sent, so it is kept even if the server rejects the
				// registration.
				PlayerPrefs.SetString("PlayerEmail", pubvar.stringOfEmail);
				swCode = "";
				// Builds a 30-character string of '0' with the first char of authCode at 1-based
				// positions authBit-1 and authBit. With authBit 5, positions 4 and 5 hold it; with
				// authBit 1, only position 1 does.
				for (int i = 1; i <= 30; i++)
				{
					if (i == pubvar.authBit || i == pubvar.authBit - 1)
						swCode += pubvar.authCode[0];
					else
						swCode += "0";
				}
				StartCoroutine(SaveRegToDB());
			}
		}
	}
	
	IEnumerator SaveRegToDB()
	{
		WWWForm form = new WWWForm();
		form.AddField("permit_ID", pubvar.atxt1);	
		form.AddField("xname", pubvar.atxt2);
		form.AddField("xpasswd", pubvar.stringOfPwd);
		form.AddField("xemail", pubvar.stringOfEmail);
		form.AddField("swIDcode", swCode);
		WWW www = new WWW(pubvar.saveRegURL, form);
		// Set before yielding so this text shows while the request is pending.
		pubvar.myMsg = pubvar.StrTable[7];
		yield return www;
		if (www.error != null)
		{
			pubvar.myMsg = pubvar.StrTable[71];
		}
		else
		{
			string tmp = www.text;
			// A network error sets StrTable[71]. Otherwise a reply starting with '-' selects
			// StrTable[82], and any other reply selects StrTable[81].
			if (tmp[0] == '-') pubvar.myMsg = pubvar.StrTable[82];
			else pubvar.myMsg = pubvar.StrTable[81];
		}
	}
	
}
