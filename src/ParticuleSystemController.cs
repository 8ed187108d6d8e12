/*
 * Starts every particle system found on this object and its children together, callable from code
 * or the inspector's context menu.
 */
using UnityEngine;

public class ParticuleSystemController : MonoBehaviour
{

	/////////////////////////
	/// Private Variables ///
	/////////////////////////
	[SerializeField] private ParticleSystem[] particules;

	// Use this for initialization
	void Awake ()
	{
		// Replaces any inspector-assigned array; the search includes this object itself.
		particules = GetComponentsInChildren<ParticleSystem>();
	}

	///////////////
	/// METHODS ///
	///////////////

	[ContextMenu("Play")]
	public void Play()
	{
		for (int i = 0; i < particules.Length; i++)
		{
			particules[i].Play();
		}
	}
}
