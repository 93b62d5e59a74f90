// Stand-in for Unity's Standard Assets first-person controller: while enabled, W/A/S/D walk through
// the CharacterController (run speed while LeftShift is held), "Mouse X" turns the player,
// "Mouse Y" tilts the camera, and Space jumps, sending OnJump to its object.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public float m_WalkSpeed = 5;
        public float m_RunSpeed = 10;
        const float m_Sensitivity = 2;

        CharacterController m_CharacterController;
        Camera m_Camera;

        void Start()
        {
            m_CharacterController = GetComponent<CharacterController>();
            m_Camera = Camera.main;
        }

        void Update()
        {
            transform.Rotate(0, Input.GetAxis("Mouse X") * m_Sensitivity, 0);
            if (m_Camera != null) m_Camera.transform.localRotation = m_Camera.transform.localRotation * Quaternion.Euler(-Input.GetAxis("Mouse Y") * m_Sensitivity, 0, 0);

            float forward = (Input.GetKey(KeyCode.W) ? 1 : 0) - (Input.GetKey(KeyCode.S) ? 1 : 0);
            float side = (Input.GetKey(KeyCode.D) ? 1 : 0) - (Input.GetKey(KeyCode.A) ? 1 : 0);
            Vector3 move = (transform.forward * forward + transform.right * side).normalized;
            float speed = Input.GetKey(KeyCode.LeftShift) ? m_RunSpeed : m_WalkSpeed;
            if (move != Vector3.zero && m_CharacterController.enabled) m_CharacterController.Move(move * speed * Time.deltaTime);

            if (Input.GetKeyDown(KeyCode.Space)) SendMessage("OnJump");
        }
    }
}
