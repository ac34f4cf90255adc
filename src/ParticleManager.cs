/*
 * Spawns the correct or the mistake particle prefab, unrotated, at a given world position through
 * a static current instance.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {

	public static ParticleManager current;

	public GameObject particleForCorrect;
	public GameObject particleForMistake;

	void Awake()
	{
		current = this;
	}

	public void SpawnCorrectParticlesAt(Vector3 position)
	{
		Instantiate (particleForCorrect, position, Quaternion.identity);
	}

	public void SpawnMistakeParticlesAt(Vector3 position)
	{
		Instantiate (particleForMistake, position, Quaternion.identity);
	}
}
