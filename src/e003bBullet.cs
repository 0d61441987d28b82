/*
 * Enemy homing shot that steers toward a target GameObject. fixedUpdateFunction counts down
 * trackTimer and refreshes the aim point and speed. ChangeDirection then turns the yaw a limited
 * amount toward target_Dir, and the velocity is set along the backward axis.
 */
using UnityEngine;

public class e003bBullet : EnemyBullet {

    private bool isTrack = false;
    private float trackTimer = 2.8f;
    public GameObject target;
    private MainChar charClass;

    private Vector3 target_Dir = Vector3.zero;
    private Vector3 targetPos;

    /// <summary>
    /// A draw leaving remainder 7 gives (7 + 50) / 10 = 5.7 units per second at launch.
    /// </summary>
    private float finalSpeed = ((GlobalRes.m_rand.Next() % 20) + 50) / 10.0f;

    private void Awake() {
        lifeTime = trackTimer;
        shootEffName = "eff-hit01";
    }

    /// <summary>
    /// A null argument is ignored and the previous target is kept.
    /// </summary>
    public void setTarget(GameObject obj) {
        if (obj == null)
            return;
        target = obj;
        charClass = target.GetComponent<MainChar>();
    }

    public void setDirection(Vector3 dir) {
        target_Dir = dir;
        // Without a target, this direction is what ChangeDirection steers toward.
        targetPos = dir;
    }

    protected override void fixedUpdateFunction() {

        if (trackTimer > 0)
            trackTimer -= Time.deltaTime;

        // Because trackTimer starts at 2.8, homing is on only from 0.8 to 1.8 seconds after spawn,
        // and never while the target's Status is 11.
        if (trackTimer >= 1.0f && trackTimer <= 2.0f) {
            isTrack = true;
            if (charClass != null && charClass.Status == 11) {
                isTrack = false;
            }
        } else {
            isTrack = false;
        }

        if (target != null) {
            // Speed compounds by 20 percent per second while a target exists.
            finalSpeed += finalSpeed * 0.2f * Time.deltaTime;
            targetPos = new Vector3(target.transform.position.x, target.transform.position.y + 1, target.transform.position.z);
            if (isTrack) {
                Vector3 temp = targetPos - transform.position;
                temp = temp.normalized;
                target_Dir = temp;
            }
        }

        ChangeDirection(targetPos);
        // Velocity runs opposite to transform.forward, which is why ChangeDirection adds PI to the
        // heading.
        gameObject.rigidbody.velocity = transform.forward * -1 * finalSpeed;

    }

    private Vector3 ChangeDirection(Vector3 targetPositon) {

        float ownDir = gameObject.transform.eulerAngles.y * Mathf.Deg2Rad;

        float toTarget = 0;


        toTarget = MainChar.getInstance().boundRotation(Mathf.PI + Mathf.Atan2(target_Dir.x, target_Dir.z));
        float targetOffset = MainChar.getInstance().boundRotation(toTarget - ownDir);

        if (Mathf.Abs(targetOffset) > 0) {
            float rotateScale = GlobalRes.ROTATION_SPEED * 0.3f;
            // The turn step is capped by the remaining offset, so the heading never passes the
            // wanted direction.
            if (targetOffset > 0)
                ownDir = Mathf.Min(ownDir + rotateScale * Time.deltaTime, ownDir + targetOffset);
            else
                ownDir = Mathf.Max(ownDir - rotateScale * Time.deltaTime, ownDir + targetOffset);
            ownDir = MainChar.getInstance().boundRotation(ownDir);
            // The yaw is rebuilt from an identity rotation about the world up axis.
            gameObject.transform.rotation = new Quaternion();
            gameObject.transform.RotateAround(new Vector3(0, 1, 0), ownDir);
        }

        return target_Dir;
    }

}
