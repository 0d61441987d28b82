/*
 * Base for prop reactions, with empty start and end hooks that subclasses override.
 */
using UnityEngine;

public class PropsAction : MonoBehaviour 
{
    public virtual void propsStartEvent()
    {
    }
    

    public virtual void propsEndEvent()
    {
    }
}
