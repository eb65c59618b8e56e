/*
 * Hides the next checkpoint at start and shows it when a PlayerC-tagged collider enters this
 * trigger.
 */
using UnityEngine;

public class CheckPointCheck : MonoBehaviour
{
    public GameObject Nextpoint;
    void Start()
    {
        Nextpoint.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter (Collider other)
    {
        if(other.CompareTag("PlayerC"))
        {
            Nextpoint.gameObject.SetActive(true);
        }
    }
}
