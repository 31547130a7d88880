/*
 * Exposes three methods, one per candle. Each stops that candle's particle system, including its
 * children, and plays its extinguish sound. Start and Update are empty, so nothing happens unless
 * another script calls these methods.
 */
using UnityEngine;


[System.Serializable]
public class takeOutCandle : MonoBehaviour {
	
	public ParticleSystem candle1Particle;
	public AudioSource candle1OffSnd;
	
	public ParticleSystem candle2Particle;
	public AudioSource candle2OffSnd;
	
	public ParticleSystem candle3Particle;
	public AudioSource candle3OffSnd;
	// Use this for initialization
	public virtual void Start () {
		
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void stopCandle1(){
		candle1Particle.Stop(true);
		candle1OffSnd.Play();
	}
	public virtual void stopCandle2(){
		candle2Particle.Stop(true);
		candle2OffSnd.Play();
	}
	public virtual void stopCandle3(){
		candle3Particle.Stop(true);
		candle3OffSnd.Play();
	}
}
