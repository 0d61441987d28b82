/*
 * A sphere trigger that applies a status ID to each Player- or Enemy-tagged object entering or
 * staying inside it on every physics step, then destroys its own GameObject when its timer runs
 * out. Start sets the collider radius, but nothing happens, including the countdown, until init
 * sets the ready flag.
 */
using UnityEngine;

public class EffectAreaAddStatus : MonoBehaviour
{
    public int myStatusID;
    public float myTimer = 60.0f;
    public float myRadius = 1.0f;
    protected SphereCollider myCollider;
    bool isSetupReady = false;

    void Start()
    {
        myCollider = GetComponent<SphereCollider>();
        myCollider.radius = myRadius;
    }

    public void init()
    {
        if (myCollider == null)
        {
            myCollider = GetComponent<SphereCollider>();
        }

        myCollider.radius = myRadius;
        isSetupReady = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!isSetupReady)
            return;

        addStatusToCharacter(other.gameObject);
    }

    void OnTriggerStay(Collider other)
    {
        if (!isSetupReady)
            return;

        addStatusToCharacter(other.gameObject);
    }

    /// <summary>
    /// Tags must match exactly, so CompareTo returns zero; objects with any other tag are ignored.
    /// </summary>
    protected virtual void addStatusToCharacter(GameObject obj)
    {
        if (obj.tag.CompareTo("Player") == 0)
        {
            MainChar curChar = obj.GetComponent<MainChar>();                                 
            curChar.addStatus(myStatusID);

        }

        if (obj.tag.CompareTo("Enemy") == 0)
        {
            Enemy curChar = obj.GetComponent<Enemy>();
            curChar.addStatus(myStatusID);
        }
    }

    void FixedUpdate()
    {
        if (!isSetupReady)
            return;

        // With the default 60, the object lasts roughly 60 seconds of physics time after init.
        if (myTimer > 0)
        {
            myTimer -= Time.deltaTime;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
