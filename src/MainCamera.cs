/*
 * Moves a camera rig to follow a point, glides it to a spot with iTween, shakes its child camera
 * and eases the field of view between two zoom levels. Awake publishes the one live instance
 * through a static field. myStatus gates control: followPos moves the rig only while normal, pan
 * sets moving, and the tween's completion callback or resumeCam sets it back. setZoom only picks a
 * target, and FixedUpdate steps the field of view toward it.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
    private const float MAXFOV = 50;
    private const float MINFOV = 35;

    static public MainCamera _instance;

    static public int STATUS_NORMAL = 0;
    static public int STATUS_MOVING = 1;

    float fieldOfView = 0;
    float tarFieldOfView = 0;
    bool isZoom = false;
    private bool isLockCam = false;
    private Camera myCamera;
    public int myStatus = STATUS_NORMAL;
    private Vector3 myTargetPos;

    float speed = 70;


    // ============== //
    // Unity Function //
    // ============== //
    private void Awake()
    {
        _instance = this;

        myCamera = GetComponentInChildren<Camera>();
    }

    void OnDestroy()
    {
        _instance = null;

    }

    static public MainCamera getInstance()
    {
        return _instance;
    }

    public Camera getCam()
    {
        return myCamera;
    }



    // ================= //
    // Self-define Funxc //
    // ================= //

    public void followPos(Vector3 pos)
    {
        // While a pan is running or locked, following is ignored so each call does not override
        // the tween.
        if (myStatus != STATUS_NORMAL)
        {
            return;
        }
        Vector3 lookAtPos = pos + GlobalRes.CAMERA_LOOK_AT_OFFSET;
        Vector3 camPos = pos + GlobalRes.CAMERA_OFFSET;

        transform.position = camPos;
        transform.LookAt(lookAtPos);

        // Resets the child camera to the rig origin, which also drops any offset that shake left
        // on that child.
        myCamera.transform.localPosition = Vector3.zero;
    }

    void OnGUI()
    {

    }

    public void setZoom(bool flag)
    {
        if (isZoom == flag)
        {
            return;
        }
        isZoom = flag;
        if (flag)
        {
            tarFieldOfView = MINFOV;
        }
        else
        {
            tarFieldOfView = MAXFOV;
        }
    }

    public void shake()
    {
        iTween.ShakePosition(myCamera.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.01f);

    }

    public void pan(Vector3 pos, bool enableLockCam)
    {
        myTargetPos = pos;

        // iTween calls OnComplete by name on this object when the 1.3 second move ends.
        iTween.MoveTo(base.gameObject, iTween.Hash("position", pos, "time", 1.3f, "oncomplete", "OnComplete"));

        myStatus = STATUS_MOVING;
        isLockCam = enableLockCam;
    }

    public void resumeCam()
    {
        myStatus = STATUS_NORMAL;
    }

    private void OnComplete()
    {
        // With the lock set, the camera stays at the panned spot until resumeCam is called.
        if (!isLockCam)
        {
            myStatus = STATUS_NORMAL;
        }
    }

    void FixedUpdate()
    {
        if (isZoom)
        {
            // Each physics tick moves the view by 70 degrees per second times the tick length,
            // e.g. 1.4 degrees at 0.02 s, and stops once it reaches or passes the target.
            if (myCamera.fieldOfView > tarFieldOfView)
            {
                myCamera.fieldOfView -= Time.deltaTime * speed;
            }
        }
        else
        {
            if (myCamera.fieldOfView < tarFieldOfView)
            {
                myCamera.fieldOfView += Time.deltaTime * speed;
            }
        }
    }

}
