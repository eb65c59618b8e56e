using UnityEngine;

/// <summary>
/// Loads the level's car: once it starts, the car is in the scene and the HUD may show its speed.
/// </summary>
public class LevelLoader : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        FindObjectOfType<GamePlayHud>().carLoaded = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
