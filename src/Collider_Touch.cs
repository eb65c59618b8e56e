/*
 * Shows the failed dialog of the GamePlayHud found in Start when a PlayerC-tagged collider enters
 * this trigger.
 */
using UnityEngine;

public class Collider_Touch : MonoBehaviour
{
    private GamePlayHud GPH;
    // Start is called before the first frame update
    void Start()
    {
        GPH = FindObjectOfType<GamePlayHud>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerC"))
        {
            Debug.Log("level fialed with collider touch");
            GPH.ShowFailedDialog();
        }
    }
}
