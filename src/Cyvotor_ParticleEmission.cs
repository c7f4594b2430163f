using UnityEngine;

/// <summary>
/// Plays the ParticleSystems under it when it starts. With autoScale their size follows the
/// object's scale in the world, so a flash under a scaled gun is scaled with it.
/// </summary>
public class Cyvotor_ParticleEmission : MonoBehaviour {

	public bool autoScale;

	void Start () {
		foreach(ParticleSystem particle in GetComponentsInChildren<ParticleSystem>()){
			if(autoScale)
				particle.startSize*=transform.lossyScale.x;
			particle.Play();
		}
	}
}
