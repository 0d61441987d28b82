/*
 * Wide energy blade swing that hits things inside a widening angular sector. Awake records
 * FrontVector from ObjectPos(). On each trigger entry, the law of cosines on ground-plane
 * distances gives the angle at FrontVector between the blade's current position and the other
 * collider. Enemies, obstacles and props inside the accepted range are hurt. FixedUpdate widens
 * the upper angle limit over the lifetime and destroys the blade when lifeTime runs out.
 */
using UnityEngine;

public class energyBladeWidecollision : ARCBullet {
    protected SphereCollider Sphere;
    private Vector3 FrontVector;
    private Vector3 startVector;
    private float radius;
    private float FrontRadius;


    //判定區域的範圍0~180
    public float minRadius;
    /// <summary>
    /// Upper angle limit in degrees, raised by one degree per second of lifetime in FixedUpdate.
    /// </summary>
    public float detextRadius=15;
    // Enemy推力
    public float force = 40000;


    void Awake() {
        Sphere = GetComponent<SphereCollider>();
        FrontVector = new Vector3(ObjectPos().x, ObjectPos().y, ObjectPos().z);
        MainChar.getInstance().PlaySoundEffect("gun05");
    }

    /// <summary>
    /// Distance in the x–z plane only, so height differences are ignored.
    /// </summary>
    private float getRadius(Vector3 pos1, Vector3 pos2) {
        float powx = (pos1.x - pos2.x);
        float powz = (pos1.z - pos2.z);
        float temp = Mathf.Sqrt(powx * powx + powz * powz);
        return temp;
    }

    void OnTriggerExit(Collider other) {
    }

	/// <summary>
	/// Only the entering contact is handled, so each collider is hit once per entry and not on
	/// every step.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		triggerCollision (other);
	}

    void OnTriggerStay(Collider other) {
    }

    private void triggerCollision(Collider other) {

        if (other.gameObject.tag == "Enemy") {
            Enemy attackEnemy = other.gameObject.GetComponent<Enemy>();
            if (attackEnemy != null)
            {
                float tempRadius = getRadius(other.gameObject.transform.position, FrontVector);
                float TempALength = getRadius(ObjectPos(), other.gameObject.transform.position);
                FrontRadius = getRadius(ObjectPos(), FrontVector);
                // Law of cosines for the angle opposite TempALength: with FrontRadius 3,
                // tempRadius 4 and TempALength 5, temp = (9 + 16 − 25) / 24 = 0, which gives 90
                // degrees, outside the default 15 degree limit.
                float temp = (FrontRadius * FrontRadius + tempRadius * tempRadius - TempALength * TempALength) / (2 * FrontRadius * tempRadius);
                float TempAngles = Mathf.Acos(temp) * Mathf.Rad2Deg;

                // A hit is accepted inside (minRadius, detextRadius), in the band just above zero,
                // or whenever FrontRadius is zero, where the division above gives no usable angle.
                if ((TempAngles > minRadius && TempAngles < detextRadius) || (TempAngles > 0 && TempAngles < 1.0f) || FrontRadius == 0)
                {
                    // The push comes before the death check, so dead enemies are still shoved.
                    attackEnemy.rigidbody.AddRelativeForce(Vector3.left * -force);
                    if (!attackEnemy.getIsDie())
                    {
                        attackEnemy.isdmgCritical = isCritical;
                        // Damage is recomputed from the main character for this shot, and the main
                        // character is set as attacker before getHit.
                        myDmg = MainChar.getInstance().calRangeDmg(this);

                        setAttacker(MainChar.getInstance().gameObject);
                        bool showResult = attackEnemy.getHit(false, myDmg, 2, attacker);
                        // A kill calls restoreMyPP on the main character.
                        if (attackEnemy.curHp <= 0)
                            MainChar.getInstance().restoreMyPP();
                        GameObject effect = EffectManager.getInstance().createEffectAtPoint(
                            "eff-hit01",
                            other.transform.position, 0.3f);
                        effect.transform.Rotate(gameObject.transform.rotation.eulerAngles);
                    }
                }
            }
        } else if (other.gameObject.tag == "Obstacle") {
            Obstacle obs = other.gameObject.GetComponent<Obstacle>();
            float tempRadius = getRadius(other.gameObject.transform.position, FrontVector);
            float TempALength = getRadius(ObjectPos(), other.gameObject.transform.position);
            FrontRadius = getRadius(ObjectPos(), FrontVector);
            float temp = (FrontRadius * FrontRadius + tempRadius * tempRadius - TempALength * TempALength) / (2 * FrontRadius * tempRadius);
            float TempAngles = Mathf.Acos(temp) * Mathf.Rad2Deg;
            if ((TempAngles > minRadius && TempAngles < detextRadius) || (TempAngles > 0 && TempAngles < 1.0f) || FrontRadius == 0) {
                // An Obstacle-tagged object without an Obstacle component only logs a message.
                if (obs) {
                    obs.getHit();
                    GameObject effect = EffectManager.getInstance().createEffectAtPoint(
                        "eff-hit01",
                        obs.transform.position, 0.3f);
                    effect.transform.Rotate(gameObject.transform.rotation.eulerAngles);
                } else {
                    Debug.Log("NO ObsTacle Class");
                }
            }

        } else if (other.gameObject.tag == "Props") {
            Props prop = other.gameObject.GetComponent<Props>();
            float tempRadius = getRadius(other.gameObject.transform.position, FrontVector);
            float TempALength = getRadius(ObjectPos(), other.gameObject.transform.position);
            FrontRadius = getRadius(ObjectPos(), FrontVector);
            float temp = (FrontRadius * FrontRadius + tempRadius * tempRadius - TempALength * TempALength) / (2 * FrontRadius * tempRadius);
            float TempAngles = Mathf.Acos(temp) * Mathf.Rad2Deg;
            if ((TempAngles > minRadius && TempAngles < detextRadius) || (TempAngles > 0 && TempAngles < 1.0f) || FrontRadius == 0) {
                prop.getHit(1);
            }
        } else if (other.gameObject.tag == "Respawn") {
        }
    }


    private void FixedUpdate() {
        spreadFactor = 0;
        // Any y scale below 3 is forced back to unit scale on each step.
        if (gameObject.transform.localScale.y < 3) {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
        if (lifeTime > 0) {
            detextRadius = detextRadius + Time.deltaTime;
            lifeTime -= Time.deltaTime;
        } else {
            Destroy(gameObject);
        }
    }




}
