using UnityEngine;

public class GravitySimulator : MonoBehaviour
{
    // scale of gravity
    public float gravityScale;
    // Use this for initialization
    void Start()
    {
        GetComponent<Rigidbody>().useGravity = false;
        // Gravity stays off for 0.3 seconds after Start.
        Invoke("setupFirst", 0.3f);
    }
    
    void setupFirst()
    {
        GetComponent<Rigidbody>().useGravity = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        
            
        // simulate gravity. Increase or decrease grav using <gravityScale>
        if (GetComponent<Rigidbody>().useGravity)
        {
            // Adds force on top of the built-in gravity. With the default ForceMode.Force, the
            // extra acceleration is g × gravityScale divided by mass.
            GetComponent<Rigidbody>().AddForce(Physics.gravity * gravityScale);}
    }
}
