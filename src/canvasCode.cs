using UnityEngine;

public class canvasCode : MonoBehaviour {
    
    void Start () {
    }
    
    void Update () {
        
    }
    
    void Awake () {
        
        
        UnityEngine.UI.CanvasScaler scaler = GetComponent<UnityEngine.UI.CanvasScaler>();
        float scaleHeight = Screen.width / scaler.referenceResolution.x;
        float scaleWidth = Screen.height / scaler.referenceResolution.y;
        scaler.matchWidthOrHeight = scaleHeight > scaleWidth ? 1 : 0;
        
    }
    
}
