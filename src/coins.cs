using UnityEngine;

public class coins : MonoBehaviour
{
    float speed = 10f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
       // Turns 300 degrees per second about Y; deltaTime here equals the fixed step.
       transform.Rotate (0, 30 * Time.deltaTime * speed, 0); 
    }
}
