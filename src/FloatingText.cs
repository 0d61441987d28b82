/*
 * Wraps a TextMesh on the same object: init finds the mesh, and each setter logs a warning and
 * does nothing until init has run. setColor also stores the colour in myColor so subclasses can
 * read the current alpha; StartAnimate is an empty hook for them.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour {
    private TextMesh myMesh;
    protected bool isInited = false;
    protected Color myColor; 
    protected bool isStarted = false;

    public virtual void init() {
        myMesh = GetComponent<TextMesh>();
        isStarted = false;
        isInited = true;
    }
    
    public void setVisible(bool flag) {
        if ( isInited == false ) {
			Debug.Log( "NOT INIT!! NOT FOUND the TEXTMESH!!!!!");
			return;
		}
		
        myMesh.renderer.enabled = flag;
    }
     
    public void setText(string content) {
         if ( isInited == false ) {
			Debug.Log( "NOT INIT!! NOT FOUND the TEXTMESH!!!!!");
			return;
		}
		
        myMesh.text = content;
    }
    
    public void setColor( Color col ){
        if ( isInited == false ) {
			Debug.Log( "NOT INIT!! NOT FOUND the TEXTMESH!!!!!");
			return;
		}
		
        myColor = col;
        myMesh.color = col;
    }
    
    public void setFontSize(int size) {
        if ( isInited == false ) {
			Debug.Log( "NOT INIT!! NOT FOUND the TEXTMESH!!!!!");
			return;
		}
		
        myMesh.fontSize = size;
    }

    
    /// <summary>
    /// Does nothing here; subclasses override it to begin their animation.
    /// </summary>
    public virtual void StartAnimate() {
    }
}
