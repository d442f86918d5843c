/*
 * Loops a menu trolley. After a 3-4 second wait, Respawn moves it to initialPos, sends it to
 * target and fades its sound in over two seconds. On arrival the sound fades out and Respawn runs
 * again.
 */
using UnityEngine;
using System.Collections;

public class MenuAI : MonoBehaviour {
	
	public Transform initialPos, target;
	public AudioSource audioSource;
	
	private bool respawning;
	private NavMeshAgent path;
	private float maxVol;
	private float audioPercent;
	private int audioDir = 1;
	
	private void Awake () {
		path = GetComponent<NavMeshAgent>();
		StartCoroutine("Respawn");
		// The first fade-in reaches a third of the sfx volume; later respawns use the full level.
		maxVol = GameAudio.GetSfxVol()/3;
		audioSource.volume = 0;
		audioSource.Play();
	}
	
	private void Update () {
		audioPercent += Time.deltaTime/2 * audioDir;
		audioPercent = Mathf.Clamp01(audioPercent);
		audioSource.volume = Mathf.Lerp(0, maxVol, audioPercent);
		// The respawning flag stops a new coroutine being started every frame during the wait.
		if (path.remainingDistance <= 0.5f && !respawning) {
			audioDir = -1;
			StartCoroutine("Respawn");
			respawning = true;
		}
	}
	
	private IEnumerator Respawn () {
		yield return new WaitForSeconds(Random.Range(3f,4f));
		path.destination = target.position;
		maxVol = GameAudio.GetSfxVol();
		audioSource.volume = 0;
		audioPercent = 0;
		transform.position = initialPos.position;
		respawning = false;
		audioDir = 1;
	}
}
