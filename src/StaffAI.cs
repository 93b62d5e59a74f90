/*
 * Runs a small state machine for an enemy. Tick re-evaluates nextState every tickDelay seconds,
 * while Chase, Idle and Attack each act, wait, then call Decide to start the coroutine named by
 * nextState, forming one chain. Movement goes through BOA, whose target and speed the states set.
 */
using System.Collections;
using System.Collections.Generic;
using MLSpace;
using UnityEngine;
using System;

public class StaffAI : MonoBehaviour
{
    [SerializeField]public Transform playerTarget; //globalvars.ply.transform

    public Transform idleTarget;

    private PlayerHP PHP; //globalvars.playerHP
    private dayNightCycle DNC; //globalvars.DNC

    public staffHit SHS;

    /// <summary>
    /// Only "chase", "attack" and "idle" are acted on; any other value makes Decide start nothing
    /// and ends the chain.
    /// </summary>
    public String nextState = "idle";
    public float tickDelay = 0.333f;

    public Animator anim;


    public staffAudio audio;



    public int playerDamage;
    public int furnitureDamage;

    public LayerMask layers;
    public Vector3 extents;


    public BasicObstacleAvoidance BOA;

    public bool allowMovement = true;



    private void Start()
    {
        PHP = globalVars.PHP;
        DNC = globalVars.DNC;
        playerTarget = globalVars.PLY.transform;
        CallTick();

        // Must be saved before Chase, whose UpdateMovementState restores this value.
        originalMoveSpeed = BOA.moveSpeed;
        StartCoroutine(Chase());
    }

    public void CallTick()
    {
        StartCoroutine(Tick());
    }

    public IEnumerator Chase()
    {
        BOA.target = playerTarget;
        allowMovement = true;
        UpdateMovementState();
        audio.WalkCycle();
        anim.Play("Walk Cycle", 0, 0);

        //wait atleast one second before deciding next state
       
        yield return new WaitForSeconds(1);
        // Skips Decide while an attack runs, since Attack calls Decide itself when it ends.
        if (!attacking)
        {
            Decide();
        }
    }

    public IEnumerator Idle()
    {
        BOA.target = idleTarget;
        allowMovement = true;
        UpdateMovementState();
        audio.WalkCycle();
        anim.Play("Walk Cycle", 0, 0);
        yield return new WaitForSeconds(1);

        if (!attacking)
        {
            Decide();
        }
    }
    bool attacking; //prevents re-entering coroutine
    Vector3 fwd;
    /// <summary>
    /// Enables staffHit for the 1.5 seconds of the swing.
    /// </summary>
    public IEnumerator Attack()
    {
        SHS.enabled = true;
        attacking = true;
        anim.Play("AttackFast", 0, 0);
        audio.PlaySwing();

        yield return new WaitForSeconds(1.5f);

        attacking = false;
        SHS.enabled = false;
        Decide();

    }

    public void Decide()
    {
        if(nextState == "chase")
        {
            StartCoroutine(Chase());
        }
        else if (nextState == "attack")
        {
            StartCoroutine(Attack());
        }
        else if (nextState == "idle")
        {
            StartCoroutine(Idle());
        }
    }


    Collider[] colliders;

    public IEnumerator Tick()
    {
        //use an overlap box around the staff to decide current state

        nextState = "chase";

        // extents are half-sizes, and the identity rotation keeps the box axis-aligned whatever
        // the facing.
        colliders = Physics.OverlapBox(transform.position, extents, Quaternion.identity, layers);

        foreach (var collider in colliders)
        {
            if (collider.gameObject.CompareTag("Player"))
            {
                nextState = "attack";
            }
        }

        // Daytime overrides both chase and attack.
        if (DNC.isDay == true)
        {
            nextState = "idle";
        }

        yield return new WaitForSeconds(tickDelay);
        // Each tick schedules the next as a new coroutine, so evaluation never stops.
        StartCoroutine(Tick());
    }

    float originalMoveSpeed;



    public void AttackFurniture(GameObject GO)
    {
        // Sends furnitureDamage to a DamageFurniture method on GO's components.
        GO.SendMessage("DamageFurniture",furnitureDamage);
    }



    public void UpdateMovementState()
    {
        if (allowMovement)
        {
            BOA.moveSpeed = originalMoveSpeed;
        }
        else
        {
            BOA.moveSpeed = 0;
        }
    }

    private void Update()
    {
    }

}
