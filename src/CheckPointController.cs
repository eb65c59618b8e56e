/*
 * Hides the next checkpoint at start and shows it the first time a PlayerC collider enters this
 * trigger; cont limits this to once per instance.
 */
using UnityEngine;

public class CheckPointController : MonoBehaviour
{
    public GameObject NextCheckPoint;
    public bool isFinal;
    private int cont;
    void Start()
    {
        NextCheckPoint.gameObject.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerC") && cont == 0)
        {
            NextCheckPoint.gameObject.SetActive(true);
            cont++;
        }
    }

    private void showJanta()
    {
    }

    private void PausedClick()
    {
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset from the Inspector.
    /// </summary>
    private void Reset()
    {
        Debug.Log("idr kb aya ??");
        Destroy(this.gameObject, 0.2f);
        if (NextCheckPoint)
        {
            NextCheckPoint.SetActive(true);
        }
        if (isFinal)
        {
            Debug.Log("Ok Fit hai");
        }

    }
}
