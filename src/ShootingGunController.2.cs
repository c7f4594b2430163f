using System.Collections.Generic;
using UnityEngine;

public class ShootingGunController : MonoBehaviour {

	private Transform m_sniperMirrorPosition;
	public ShootingBullet bullet;
	public AudioClip loadBulletAudio;
	public AudioClip fireAudio;

    private Transform trigger;
	//getter

	public Transform sniperMirrorPosition{
		get{
			return m_sniperMirrorPosition;
		}
	}
	public Transform firePosition{
		get{
			// Looked up by name on every access; Fire reads it several times per shot.
			return m_sniperMirrorPosition.Find("FirePosition");
		}
	}

	public void Awake(){

		
		Transform gunBody = transform.Find("Body");
		m_sniperMirrorPosition = gunBody.Find("SniperMirrorPosition");

        trigger = gunBody.Find("Command/Trigger");

        // Throws at Awake if the FirePosition child has no Cyvotor_ParticleEmission.
        Cyvotor_ParticleEmission particle = firePosition.GetComponentInChildren<Cyvotor_ParticleEmission>();
        particle.autoScale = true;

    }

	//射击
	public ShootingBullet Fire(FireData data){


		Cyvotor_AudioManager.inter.Play (fireAudio);

		// This is the shared prefab. The fields set below change the prefab asset itself, and then
		// it is instantiated.
		ShootingBullet tempBullet = bullet;

		if (data.targetPositions.Count > 0) {
			tempBullet.hitTargetObjs = data.targetPositions;
			tempBullet.isHit = false;

			Instantiate(tempBullet.fireParticlePrefab,firePosition).GetComponent<Cyvotor_ParticleEmission>().autoScale = true;

			hitPos = data.targetPositions [data.targetPositions.Count - 1];
		} else {
			tempBullet.hitTargetObjs = new List<Vector3> ();
			// No end point means the bullet counts as hit right away, so the controller moves
			// straight on to ShowHitPos.
			tempBullet.isHit = true;;
		}





		ShootingBullet newBullet = Instantiate(tempBullet,firePosition.transform.position,transform.rotation);



        trigger.GetComponent<Animation>().Play();

		newBullet.transform.LookAt (firePosition.position + firePosition.forward * 100);

		//设置靶子命中
		for (int i = 0; i < data.targets.Count; i++) {
			ShootingTarget target = data.targets [i];
			target.Hit (data.targetPositions [i],data.ring,ShootingPlayerController.instance.bulletPrefab);
		}


		return newBullet;
	}

	Vector3 hitPos;


}
