/*
 * Fails the level when a collider tagged PlayerC enters this trigger. It uses the GamePlayHud that
 * Start finds once and caches.
 */
using UnityEngine;

public class Rock : MonoBehaviour
{
    private GamePlayHud Levelf;
    
    // Start is called before the first frame update
    void Start()
    {
        Levelf = FindObjectOfType<GamePlayHud>();
    }

    private void OnTriggerEnter(Collider other) 
    {
        if(other.gameObject.CompareTag("PlayerC"))
        {
            // Stops physics from moving the player by making its rigidbody kinematic, before the
            // failed dialog appears.
            GameObject.FindGameObjectWithTag("PlayerC").GetComponent<Rigidbody>().isKinematic = true;
            Debug.Log("level fialed with rocks");
            Levelf.ShowFailedDialog();
        }
    }
}
