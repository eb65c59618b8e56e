/*
 * Declares a MonoBehaviour with no fields and no message methods.
 */
using UnityEngine;

public class railngAnim : MonoBehaviour
{
}
