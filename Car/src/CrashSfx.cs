using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class CrashSfx : MonoBehaviour {
	public AudioSource audioSource;
	public CarController carController;
	
	// Use this for initialization
	void Start () {
		// This replaces any inspector-assigned source with this GameObject's own.
		audioSource = GetComponent<AudioSource>();
	}
	
	void OnCollisionEnter (Collision collision) {
		// The sound gets louder with speed, with speeds from 0 to 125 mapped onto volumes 0 to 1.
		float volume = CommonTools.MapValue(carController.CurrentSpeed,0f,125f,0f,1f);
		print("crash with speed: " + volume);
		
		audioSource.volume = volume;
		// Each collision restarts the clip from its beginning.
		if(audioSource.isPlaying) {
			audioSource.Stop();
		}
		audioSource.Play();
	}
}
