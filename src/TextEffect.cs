/*
 * A floating number that turns to face the camera each physics step. initText sets the text and
 * applies the start colour. The text then grows and rises while a counter climbs to 2, and after
 * that it fades toward the end colour over about one second.
 */
using UnityEngine;


public class TextEffect : MonoBehaviour {

    public TextMesh myTextMesh;
    
    private float myValue = 0f;
    private MeshRenderer[] myRender;
    protected float myCriticalScale;
    protected bool isCritical = false;

    GameObject myMaster;
    float mySpeed = 1f;
    public Color myStartColor = new Color(1f, 1f, 1f, 1f);
    public Color myEndColor = new Color(.1f, .1f, .1f, 0f);
    private float timer = 1f;

    protected virtual void initSetting()
    {

    }

    public virtual void setColor(Color color)
    {
        myStartColor = color;
        // The end colour is the start colour at a tenth of its brightness with zero alpha, so the
        // text darkens as it vanishes.
        myEndColor = new Color(color.r * .1f, color.g * .1f, color.b * .1f, 0);
    }

    public void setMaster(GameObject master)
    {
        myMaster = master;
    }

    public void initText(int dmg)
    {
        initSetting();

        myTextMesh.text = dmg.ToString();
        myTextMesh.characterSize = .02f;
        myRender = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in myRender)
        {
            mr.materials[0].color = myStartColor;
        }
    }

    public void setCritical(bool flag)
    {
        isCritical = flag;
        if (flag)
        {
            // A smaller divisor makes critical text grow faster: 3.5 here against 10 for normal
            // hits.
            myCriticalScale = 3.5f;
            setColor(new Color(1f, 0.470588235f, 0f, 1f));
        }
        else
        {
            myCriticalScale = 10f;
        }
    }
	
	void FixedUpdate () {


        if(!MainCamera.getInstance().getCam())
            return ;

        transform.LookAt(MainCamera.getInstance().gameObject.transform, MainCamera.getInstance().gameObject.transform.up);

        // Once myValue reaches 2, growth and rise stop. The timer drops from 1 to 0, and Lerp
        // moves the colour from start to end, holding at 0.
        if (myValue >= 2)
        {
            
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                timer = 0;
            }
            foreach (MeshRenderer mr in myRender)
            {
                mr.materials[0].color = Color.Lerp(myEndColor, myStartColor, timer);
            }
            return;
        }

        myValue += Time.deltaTime * mySpeed;
        if (myValue <= 1.5f)
        {
            myTextMesh.characterSize += myValue / myCriticalScale / 2;
        }

        if (transform.position.y < 5f)
        {
            transform.position += new Vector3(0, Time.deltaTime * mySpeed * 1f, 0);
        }

        // Speed grows 20% per step, so the counter and the rise both accelerate: after 10 steps it
        // is about 6.2 times its start.
        mySpeed *= 1.2f;
	}
}
