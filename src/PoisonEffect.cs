/*
 * Animates a toggled visual effect. While its renderer is enabled, FixedUpdate scrolls the
 * material's texture horizontally and ping-pongs the _TintColor alpha between 0 and 1.
 * enableEffect shows or hides the renderer, and once closeEnable has been called, every later call
 * forces it hidden.
 */
using UnityEngine;

public class PoisonEffect : MonoBehaviour
{
    private bool myFlag;
    public Animation mythisAnim;
    bool CanAtiveEffect=true;
    protected Material myMat;
    protected float myFadeDir = 1.0f;
    public float myFadeSpeed = 0.3f;
    public float myMoveSpeed = 0.15f;

    protected float myTexOffsetX;
    protected float myTexFade;
    protected Color myMatColor;
    
    void Start()
    {
		// Reading renderer.material gives this object its own material instance, so the offset and
		// tint changes affect only it.
		myMat = renderer.material;
        myMatColor = myMat.GetColor("_TintColor");
    }

    void FixedUpdate()
    {
        if (renderer.enabled)
        {
            myTexOffsetX += Time.deltaTime * myMoveSpeed;
            // The offset wraps to 0 once it passes 1; at a speed of 0.15 that happens about every
            // 6.7 seconds.
            if (myTexOffsetX > 1.0f)
            {
                myTexOffsetX = 0.0f;
            }
            myMat.mainTextureOffset = new Vector2(myTexOffsetX, 0.0f);

            myTexFade += myFadeDir * Time.deltaTime * myFadeSpeed;
            if (myTexFade > 1.0f)
            {
                myFadeDir = -1.0f;
                myTexFade = 1.0f;
            }
            else if (myTexFade < 0.0f)
            {
                myFadeDir = 1.0f;
                myTexFade = 0.0f;
            }

            Color currentCol = new Color(myMatColor.r, myMatColor.g, myMatColor.b, myTexFade);
            myMat.SetColor("_TintColor", currentCol);
        }
    }

    public void enableEffect(bool flag)
    {
        if (CanAtiveEffect)
        {
            // A call that repeats the current state returns early without touching the renderer.
            if (myFlag == flag)
            {
                return;
            }
            myFlag = flag;
        }
        else
        {
            myFlag = false;
        }
		gameObject.renderer.enabled = myFlag;
    }

    public void closeEnable()
    {
        CanAtiveEffect = false;
    }
}
