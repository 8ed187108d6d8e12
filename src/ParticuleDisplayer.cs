using UnityEngine;


public class ParticuleDisplayer : MonoBehaviour 
{
	private void Awake()
	{
		PhysicBody body = GetComponent<PhysicBody>();
		// Subscribes in Awake, so this object must carry a PhysicBody or Awake throws.
		body.OnMovementActiveChange += OnMovementActive;
	}

	[SerializeField] private ParticleSystem m_Particule;

	///////////////
	/// METHODS ///
	///////////////

	private void OnMovementActive(bool _IsActive)
	{
		// The effect shows while the body cannot move and hides once movement resumes.
		DisplayParticule(!_IsActive);
	}

	/// <summary>
	/// Display or Hide the particle system
	/// </summary>
	/// <param name="_IsDisplayed">Should the particule be displayed</param>
	public void DisplayParticule(bool _IsDisplayed)
	{
		m_Particule.gameObject.SetActive(_IsDisplayed);
		// Re-centres the effect on the body each time it is toggled.
		m_Particule.gameObject.transform.localPosition = Vector3.zero;
		if (_IsDisplayed)
		{
			m_Particule.Play();
		}
		else
		{
			m_Particule.Pause();
		}
	}
}
