/*
 * Decides whether a lamp has power by looking for a collider tagged Power within radius. That
 * result drives the light, the emission keyword and the sparks object. PowerCheck repeats the
 * check once a second for eleven seconds, while interaction and moveObject call ActualPowerCheck
 * directly. A broken lamp keeps its light as it is but still updates emission and sparks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class powerCheckOnly : MonoBehaviour {

	public Light lamp;
	public GameObject sparks;
 	public float radius = 1;
	public Renderer rend;
    public bool broken;
	
    public bool hasPower;
    bool notInstanced = true;

    Material matInstance;

    Collider[] colliders;
	
	void OnInteract(){
		ActualPowerCheck();
	}

	public void PowerCheck(){
		StartCoroutine(PowerCheckMulti(0));
	}

	public IEnumerator PowerCheckMulti(int times){
		yield return new WaitForSeconds(1);
		ActualPowerCheck();
		yield return new WaitForSeconds(1);
		ActualPowerCheck();
		yield return new WaitForSeconds(1);
		ActualPowerCheck();
		yield return new WaitForSeconds(1);
		ActualPowerCheck();
		yield return new WaitForSeconds(1);
		ActualPowerCheck();
		yield return new WaitForSeconds(1);
		ActualPowerCheck();
		yield return new WaitForSeconds(1);
		ActualPowerCheck();
		yield return new WaitForSeconds(1);
		ActualPowerCheck();
		yield return new WaitForSeconds(1);
		ActualPowerCheck();
		yield return new WaitForSeconds(1);
		ActualPowerCheck();
		yield return new WaitForSeconds(1);
		ActualPowerCheck();
	}

   public void ActualPowerCheck() 
    {
    	// A private material copy is made on the first check and reused, so emission changes
    	// affect only this renderer.
    	if (notInstanced){
	    	matInstance = Instantiate(rend.material);
			rend.material = matInstance;
			notInstanced = false;
			
		}

        colliders = Physics.OverlapSphere( transform.position, radius );
        foreach ( Collider col in colliders )
        {
            if( MultiTagsHelperMethods.HasTag(col.gameObject, "Power")){
                hasPower = true;
                break;
            }
            else {
                hasPower = false;
            }
        }

        if (!broken){
        	lamp.enabled = hasPower;
		}
		
        if (hasPower){
			matInstance.EnableKeyword("_EMISSION");
			sparks.SetActive(true);
		}
		else{
			matInstance.DisableKeyword("_EMISSION");
			sparks.SetActive(false);
			
		}
    }
}
