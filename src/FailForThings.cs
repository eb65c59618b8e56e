/*
 * Fails the level when this body collides with something tagged Things: it makes the PlayerC
 * rigidbody kinematic, then shows the GamePlayHud failed dialog three seconds later.
 */
using UnityEngine;

public class FailForThings : MonoBehaviour
{
    /// <summary>
    /// This field is static, so one hit blocks every instance until setValue clears it two seconds
    /// later.
    /// </summary>
    private static int cont = 0;
    private GamePlayHud LevelF;
    // Start is called before the first frame update
    void Start()
    {
        LevelF = FindObjectOfType<GamePlayHud>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter (Collision other)
    {
        Debug.Log("other name is" + other.gameObject.name);
        if (other.gameObject.CompareTag("Things") && cont == 0)
        {
            cont++;
            Debug.Log("level failed with fialed with things");
            GameObject.FindGameObjectWithTag("PlayerC").GetComponent<Rigidbody>().isKinematic = true;
            Invoke("setValue", 2f);
            Invoke("levelFailed",3f);
        }
    }

    private void setValue()
    {
        Debug.Log("goint to set value");
        cont = 0;
    }

    private void levelFailed()
    {
        LevelF.ShowFailedDialog();
    }
}
