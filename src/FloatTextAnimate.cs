/*
 * Animates a camera-facing label: after StartAnimate it rises one unit per second, stays opaque
 * for one second, then fades at one alpha unit per second and parks at the world origin once
 * invisible.
 */
using UnityEngine;


public class FloatTextAnimate : FloatingText {
    float duration = 0; //라이프 타임
    float timer = 0;
    protected bool myFadeFlag = false; //페이드가 시작됬는지 여부
    public override void init() {
        base.init ();
        duration = 1.0f;
        timer = 0;
        myFadeFlag = false;
        // The 180-degree turn after LookAt shows the camera the text's readable face rather than
        // its mirrored back.
        gameObject.transform.LookAt (MainCamera.getInstance ().gameObject.transform, MainCamera.getInstance().gameObject.transform.up);
        gameObject.transform.Rotate (new Vector3 (0, 180.0f, 0));
    }

    void FixedUpdate(){
        if ( isStarted == false ) {
            return;
        }

		//텍스트는 페이드 아웃되면서 위로 올라간다. 
        timer +=  Time.deltaTime;

        if (timer > duration && myFadeFlag == false) {
            myFadeFlag = true;
        }
        
        gameObject.transform.Translate(0, Time.deltaTime, 0);

        if (myFadeFlag == true) {
            setColor(new Color(myColor.r, myColor.g, myColor.b, myColor.a - Time.deltaTime));

            // From alpha 1 this takes about one second of fixed steps; fadeOutEvent clears
            // isStarted so this runs once.
            if( myColor.a <= 0) {
                fadeOutEvent();
            }
        }
    }

    protected void fadeOutEvent(){
        isStarted = false;
        transform.position = Vector3.zero;
    }
    
    
    public override void StartAnimate() {
        isStarted = true;
        duration = 1.0f;
        timer = 0;
        setColor(new Color(myColor.r, myColor.g, myColor.b,1.0f));
        myFadeFlag = false;
        gameObject.transform.LookAt (MainCamera.getInstance ().gameObject.transform, MainCamera.getInstance().gameObject.transform.up);
        gameObject.transform.Rotate (new Vector3 (0, 180.0f, 0));
    }
    
}
