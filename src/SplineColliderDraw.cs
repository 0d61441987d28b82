using UnityEngine;

/*functions as a helper class for the spline colider class that allows it to be drawn in the editor.
*/
public class SplineColliderDraw : MonoBehaviour {
    /*bool for turing drawing on off
    */
    public bool draw = false;
    void OnDrawGizmos()
    {
        if(draw)
        {
            // Draws in the object's local space, so position, rotation and scale come from the
            // transform.
            Gizmos.matrix = transform.localToWorldMatrix;
            // A capsule takes precedence when the object also has a box.
            if(GetComponent<CapsuleCollider>())
            {
                CapsuleCollider col = GetComponent<CapsuleCollider>();
                Vector3 s = Vector3.one;
                // Direction 0, 1 or 2 is the capsule's X, Y or Z axis; height runs along it,
                // diameter across. Radius 0.5, height 2, direction 1 gives (1, 2, 1).
                switch (col.direction) {
                case 0:
                    s.x = col.height;
                    s.y = col.radius*2;
                    s.z = col.radius*2;
                    break;
                case 1:
                    s.x = col.radius*2;
                    s.y = col.height;
                    s.z = col.radius*2;
                    break;
                case 2:
                    s.x = col.radius*2;
                    s.y = col.radius*2;
                    s.z = col.height;
                    break;
                }
                Gizmos.DrawWireCube(Vector3.zero, s);
            }
            else if(GetComponent<BoxCollider>())
            {
                Gizmos.DrawWireCube(Vector3.zero, Vector3.one);
            }
        }
    }
}
