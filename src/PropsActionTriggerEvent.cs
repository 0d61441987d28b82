/// <summary>
/// Turns the colliders of every listed object on when the start hook fires and off when the end
/// hook fires, in list order.
/// </summary>
public class PropsActionTriggerEvent : PropsAction 
{
    public UnityEngine.GameObject[] myObjList;
    
    public override void propsStartEvent()
    {
        for(int i=0; i<myObjList.Length; i++)
        {
            myObjList[i].collider.enabled = true;
        }
    }
    
    
    public override void propsEndEvent()
    {
        for(int i=0; i<myObjList.Length; i++)
        {
            myObjList[i].collider.enabled = false;
        }
    }
}
