// Stands in for the ad service: a plain stand-in that shows no ad and prints that one would show.
using UnityEngine;

public class AdsCallingManager : MonoBehaviour
{
    public void showAdds()
    {
        Debug.Log("ad: an ad would show here");
    }
}
