/*
 * Opens the barrier by setting the Animator bool isOpen while a Player-tagged collider is inside
 * this trigger, and closes it on exit.
 */
using UnityEngine;

public class BarrierOpen : MonoBehaviour
{
	public Animator animator;
	
	// Use this for initialization
	public void Start ()
	{
		animator = GetComponent<Animator>();
	}
	
	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			Debug.Log(other.gameObject.tag);
			animator.SetBool("isOpen", true);
		}
	}
	
	/// <summary>
	/// Sets isOpen again every physics step while the player remains inside.
	/// </summary>
	public void OnTriggerStay(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			animator.SetBool("isOpen", true);
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		Debug.Log("yes");
		if (other.gameObject.CompareTag("Player"))
		{
			animator.SetBool("isOpen", false);
		}
	}
}
