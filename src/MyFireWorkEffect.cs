/*
 * Spawns firework effects at random spots around this object on a repeating timer, removes each
 * one after killtime seconds and plays a click sound with every burst.
 */
using UnityEngine;
using SA.Common.Pattern;

public class MyFireWorkEffect : MonoBehaviour {
	public GameObject firewEffect;
	public float intervalMin;
	public float intervalMax;
	public float positionFactor;
	public float killtime;

	Transform ownTrans;
	GameObject ownGo;
	void Start () {
		ownTrans = transform;
		ownGo = gameObject;

		// The interval is rolled only once, so each instance repeats at one fixed random rate
		// between intervalMin and intervalMax.
		InvokeRepeating("Burst",0,Random.Range(intervalMin,intervalMax));
	}

	void Burst(){
		if(!ownGo.activeSelf){
			return;
		}
		// Each axis moves independently within plus or minus positionFactor; with positionFactor 2
		// a burst at (0,0,0) can land anywhere in the cube from (-2,-2,-2) to (2,2,2).
		Vector3 newPos = ownTrans.position;
		newPos.x+= Random.Range(-positionFactor,positionFactor);
		newPos.y+= Random.Range(-positionFactor,positionFactor);
		newPos.z+= Random.Range(-positionFactor,positionFactor);

		GameObject fw = (GameObject)Instantiate(firewEffect,newPos,ownTrans.rotation);
		Destroy(fw,killtime);
		Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
	}
}
