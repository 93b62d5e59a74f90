/*
 * Drives a CharacterController forward at moveSpeed, then faces the scanner's targetPos at its own
 * height, so each move uses last frame's heading.
 */
using UnityEngine;


public class localAvoidanceMover : MonoBehaviour
{
    Vector3 movement;
    public localAvoidance LAS;

    public float moveSpeed;

    public CharacterController CC;

    void Start()
    {

    }

    void Update()
    {

        movement = transform.TransformDirection(Vector3.forward); //move forward by default;

        CC.Move(movement * moveSpeed * Time.deltaTime);

        Vector3 targetVector = LAS.targetPos;

        targetVector.y = transform.position.y;

        transform.LookAt(targetVector) ;
    }
}
