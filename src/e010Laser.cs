/*
 * Enemy laser beam that is hidden at Awake and shown by activateLaser, which turns on the collider
 * and both renderers for a 1.1 second lifeTime. While the beam is on, contacts deal damage through
 * laserHit on a 0.15 second tick.
 */
using UnityEngine;

public class e010Laser : Laser {

    private MeshRenderer myRender;
    public bool isRangeAtt;
    public MeshRenderer myLine2Render;
    protected float myLaserTimer;
    protected float myLaserTime = 0.15f;
    // Use this for initialization
    void Awake() {
        laserLength = 16;
        box = GetComponent<BoxCollider>();
        myRender = GetComponent<MeshRenderer>();
        myRender.enabled = false;
        myLine2Render.enabled = false;
    }

    public void activateLaser(bool flag) {
        // Switching off also clears isRangeAtt, so later calls are ignored until that public flag
        // is set again.
        if (!isRangeAtt)
            return;
        enableLaser = flag;
        this.gameObject.collider.enabled = flag;
        if (flag) {
            lifeTime = 1.1f;
        }
        else
        {
            lifeTime = 0;
            isRangeAtt = false;
        }
        myRender.enabled = flag;
        myLine2Render.enabled = flag;
    }

    void OnTriggerEnter(Collider other) {
        if (!enableLaser)
            return;
        laserHit(other.gameObject, false, true);
        myLaserTimer = myLaserTime;
    }

    void OnTriggerStay(Collider other) {

        if (!enableLaser)
            return;
        // One timer serves every collider in the beam, so overlapping targets share the same 0.15
        // second tick.
        if (myLaserTimer > 0)
            myLaserTimer -= Time.deltaTime;
        else {
            laserHit(other.gameObject, false, true);
            myLaserTimer = myLaserTime;
        }


    }
    void FixedUpdate() {
        if (!enableLaser)
            return;
    }

}
