using UnityEngine;

public class distance : MonoBehaviour
{
    public float distanceTravelled;
    public int myDistance;
    private Vector3 lastPos;

    // Start is called before the first frame update
    void Start()
    {
        lastPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Sums per-frame steps: path length, not net displacement.
        distanceTravelled = distanceTravelled + Vector3.Distance(transform.position, lastPos);
        // Truncates: 12.9 becomes 12.
        myDistance =(int) distanceTravelled;
        lastPos = transform.position;
    }
}
