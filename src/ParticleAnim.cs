/*
 * Steps its particle system by unscaled time each frame, so it still animates while the time scale
 * is zero.
 */
using UnityEngine;

public class ParticleAnim : MonoBehaviour {

	private ParticleSystem particle;
	
	void Awake() {
		particle = GetComponent<ParticleSystem>();
	}

	void Update() {
		particle.Simulate(Time.unscaledDeltaTime, true, false);
	}
}
