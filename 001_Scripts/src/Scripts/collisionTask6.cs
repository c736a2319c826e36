/*
 * On trigger entry, reports a collision to "Main Camera" only if this object's material color is
 * exactly (120/255, 0, 0) with alpha 1, printing both colors first. On any trigger exit it reports
 * false unconditionally.
 */
using UnityEngine;

public class collisionTask6 : MonoBehaviour {
    
    void Start()
    {
    
    }
    
    void Update()
    {
    }
    
    void OnTriggerEnter( Collider collider )
    {
        print(this.gameObject.renderer.material.color +  "   " + new Color(120.0f/255.0f, 0, 0));
        
        if (this.gameObject.renderer.material.color.Equals(new Color(120.0f/255.0f, 0, 0)))
        {
            GameObject.Find("Main Camera").SendMessage("acknowledgeCollision", true);
            Debug.Log("sent !");
        }
    }
    
    void OnTriggerExit( Collider collider )
    {
        Debug.Log("collOUT");
        
        GameObject.Find("Main Camera").SendMessage("acknowledgeCollision", false);
    }
}
