/*
 * Sets the canvas scaler to match height or width, whichever screen ratio is smaller.
 */
using UnityEngine;

public class canvasCode : MonoBehaviour {
    
    void Start () {
    }
    
    void Update () {
        
    }
    
    void Awake () {
        
        
        UnityEngine.UI.CanvasScaler scaler = GetComponent<UnityEngine.UI.CanvasScaler>();
        float scaleWidth = Screen.width / scaler.referenceResolution.x;
        float scaleHeight = Screen.height / scaler.referenceResolution.y;
        // Example: a 1024x768 reference on 1920x1080 gives 1.875 against about 1.41, so height is
        // matched.
        scaler.matchWidthOrHeight = scaleWidth > scaleHeight ? 1 : 0;
        
    }
    
}
