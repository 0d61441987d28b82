/*
 * Keeps the list of active props and drives them each frame. init registers the instance, spawns
 * chests, then gathers props by tag. process updates only props near the main character and then
 * removes those that have finished dying. Removal waits for the prop's fade and death timer, and
 * its collider is disabled while it waits.
 */
using System.Collections;
using UnityEngine;

public class PropsManager
{
    public static PropsManager _instance = null;

    public ArrayList myPropsArray = new ArrayList();

    public static PropsManager getInstance()
    {
        return _instance;
    }

    public void init()
    {
        _instance = this;
        // Chests are generated before the props search, so any generated object carrying the props
        // tag is collected by that search.
        GameObject[] chestGens = GameObject.FindGameObjectsWithTag("ChestGen");
        
        foreach(GameObject chestGenObj in chestGens)
        {
            ChestGenerater chestGenScript = (ChestGenerater)chestGenObj.GetComponent<ChestGenerater>();
            if(chestGenScript)
            {
                chestGenScript.GenChest();
            }
        }
        
        GameObject[] objs = GameObject.FindGameObjectsWithTag(GlobalRes.TAG_PROPS);
        
        foreach(GameObject propsObj in objs)
        {
            // Only the first Props component of each object is kept; objects without one are
            // skipped.
            Props[] scripts = propsObj.GetComponents<Props>();
            if(scripts.Length == 0)
            {
                continue;
            }

            myPropsArray.Add(scripts[0]);
        }
    }

    public void process()
    {
        int count = myPropsArray.Count;
        // With no main character, distances are measured from the world origin.
        Vector3 mainCharPos = Vector3.zero;
        if(MainChar.getInstance() != null)
        {
            mainCharPos = MainChar.getInstance().transform.position;
        }
        
        for(int i=0; i<count; i++)
        {
            Props props = (Props)myPropsArray[i];
            float dist = Vector3.Distance(props.gameObject.transform.position, mainCharPos);
            // Props 15 units or more away are hidden and not updated at all, so a prop at 20 units
            // stays frozen until the character comes closer.
            if(dist < 15.0f)
            {
                props.setRender(true);
                props.process();
            }
            else
            {
                props.setRender(false);
            }
        }
        
        processDelete();
    }

    void processDelete()
    {
        int count = myPropsArray.Count;
        // Walks backwards so that RemoveAt does not shift entries that have not been visited yet.
        for(int i=count-1; i>=0; i--)
        {
            Props props = (Props)myPropsArray[i];
            if(props.myDeleteFlag == false)
                continue;

            if(props.myCollider != null)
            {
                props.myCollider.enabled = false;
            }

            if(props.myFadeFlag)
                continue;

            if(props.myDieDuration > 0)
                continue;

            GameObject.Destroy(props.gameObject);
            myPropsArray.RemoveAt(i);
        }
    }
}
