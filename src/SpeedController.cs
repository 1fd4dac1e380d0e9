/*
 * A trigger on one car passes the car found two levels above the other collider to ChangeSpeed.
 */
using UnityEngine;

public class SpeedController : MonoBehaviour
{
    public CarController car;

    private void OnTriggerEnter(Collider other)
    {
       
        CarController Controller = other.transform.parent.parent.gameObject.GetComponentInChildren<CarController>();

        car.ChangeSpeed(Controller);
    }
}
