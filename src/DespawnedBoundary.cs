/*
 * Returns objects tagged DespanBoundaryTarget that enter this trigger to the assigned pool, under
 * the pool's transform; objects the pool did not spawn are ignored.
 */
using UnityEngine;
using PathologicalGames;

public class DespawnedBoundary : MonoBehaviour 
{
	public SpawnPool despawndPool;
	Transform despawndPoolTrans;

	void Start() {
		despawndPoolTrans = despawndPool.transform;
	}
	void OnTriggerEnter( Collider other ) {
		if( other.CompareTag("DespanBoundaryTarget") ) {
			Transform otherTrans = other.transform;
			if( despawndPool.IsSpawned ( otherTrans ) ) {
				despawndPool.Despawn ( other.transform, despawndPoolTrans );
			}
		}
	}
}
