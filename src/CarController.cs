/*
 * Moves a pooled vehicle forward at a random speed and hides it after a set lifetime. Two vehicles
 * that touch end up sharing the slower of their speeds.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{        
    public float MinSpeed = 5f;
    public float MaxSpeed = 10f;

    public float TimeToDeath;
    private float _Speed;
    private float _Timer;

    public float Speed
    {
        get { return _Speed; }
    }

    private void OnEnable()
    {
        // Re-rolled on every enable, so a pooled car gets a fresh speed and a full lifetime each
        // time it is reused.
        _Speed = Random.Range(MinSpeed, MaxSpeed);
        _Timer = TimeToDeath;
    }

    private void Update()
    {
        if (gameObject.activeSelf)
        {
            transform.position += transform.forward * _Speed * Time.deltaTime;
            _Timer -= Time.deltaTime;
            if (_Timer <= 0f){
                gameObject.SetActive(false);
            }         
            }
    }
    public void ChangeSpeed(CarController controller)
    {
        if (controller != null) { 
        // Both cars end at the slower speed: 7 against 5 sets this one to 5, and 4 against 6 sets
        // the other one to 4.
        if (_Speed > controller._Speed)
        {
            _Speed = controller._Speed;
        }
        else
        {
            controller._Speed = _Speed;
        }
    }
    }

    private void OnTriggerEnter(Collider collision)
    {
        CarController Controller = collision.gameObject.GetComponent<CarController>();
        if (Controller != null) ChangeSpeed(Controller);
    }
}
