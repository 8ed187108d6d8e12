using UnityEngine;

/// <summary>
/// ParticleSystem - ParticleSystemExtension.cs
/// Purpose: This file sets/gets parameters of the particle system.
/// </summary>

public static class ParticleSystemExtension
{

	/// <summary>
	/// Enables or disables particle emission.
	/// </summary>
	/// <param name="particleSystem">The particle system to enable/disable.</param>
	/// <param name="enabled">Whether if particle emission should be enabled or
	/// not.</param>
	public static void EnableEmission(this ParticleSystem particleSystem, bool enabled)
	{
		// The emission module is a struct view onto the system, so writing through the local copy
		// changes the live system.
		var emission = particleSystem.emission;
		emission.enabled = enabled;
	}
	
	/// <summary>
	/// Gets the emission rate.
	/// </summary>
	/// <returns>Emission rate.</returns>
	/// <param name="particleSystem">The particle system which should be checked.</param>
	public static float GetEmissionRate(this ParticleSystem particleSystem)
	{
		// Only the constant maximum of the rate curve is read, so curve or
		// random-between-two-constants rates are not fully reflected.
		return particleSystem.emission.rate.constantMax;
	}
	
	/// <summary>
	/// Sets the rate of particle emission.
	/// </summary>
	/// <param name="particleSystem">Particle system.</param>
	/// <param name="emissionRate">Emission rate.</param>
	public static void SetEmissionRate(this ParticleSystem particleSystem, float emissionRate)
	{
		var emission = particleSystem.emission;
		// The rate curve is a struct and must be assigned back after editing, otherwise the change
		// is lost.
		var rate = emission.rate;
		rate.constantMax = emissionRate;
		emission.rate = rate;
	}
	
	/// <summary>
	/// Sets the start color.
	/// </summary>
	/// <param name="_System">Particle system.</param>
	/// <param name="_Color">Color.</param>
	public static void SetColor(this ParticleSystem _System, Color _Color)
	{
		var main = _System.main;
		var psColor = main.startColor;
		// Forcing plain Color mode discards any gradient or random-colour setup so the single
		// colour takes effect.
		psColor.mode = ParticleSystemGradientMode.Color;
		psColor.color = _Color;
		main.startColor = psColor;
	}
}
