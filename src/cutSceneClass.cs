/*
 * Switches on the assigned RccCamera object ten seconds after Start, and fetches the Animator in
 * Awake.
 */
using UnityEngine;

public class cutSceneClass : MonoBehaviour
{
    public Animator anim;
    public GameObject RccCamera;
    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        // Invoke looks up the method by its name string, so renaming cameraActive without changing
        // this string stops the camera from switching on.
        Invoke("cameraActive", 10f);
    }

    void cameraActive() {
        RccCamera.SetActive(true);
    }

    void Update()
    {

    }
}
