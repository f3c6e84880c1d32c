/*
 * Each frame drives this object's CharacterController toward the mouse cursor's world position in
 * the XY plane, scaled by speed and frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class Youpi : MonoBehaviour
{
    public float speed = 6.0F;

    private Vector3 moveDirection = Vector3.zero;

    public void Update()
    {
        var controller = GetComponent<CharacterController>();
        var mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The offset is not normalized, so a farther cursor means faster movement.
        moveDirection = new Vector3(mousePos.x - transform.position.x, mousePos.y - transform.position.y, 0);

        moveDirection = transform.TransformDirection(moveDirection);
        moveDirection *= speed;
        controller.Move(moveDirection * Time.deltaTime);
    }

    public void Main()
    {
    }
}
