/*
 * Spins a claw about its local z axis only while clawsmove is set: it jitters randomly if
 * clawsmove0 is set, otherwise it turns steadily. returntonormal and open snap it to its starting
 * rotation or to openq.
 */
using UnityEngine;

public class Claws_random : MonoBehaviour {
    public bool clawsmove;
    public bool clawsmove0;
    Vector3 normal;
    public Vector3 openq;

    void Awake() {
        normal = this.gameObject.transform.localRotation.eulerAngles;
        clawsmove = false;
        clawsmove0 = false;
        transform.localRotation = Quaternion.Euler(normal);
    }
    void  FixedUpdate (){
        if (!clawsmove) {
            return;
        }
        if (clawsmove0){
            // The integer overload yields -5 to 4 degrees per physics step.
            transform.Rotate (0, 0, Random.Range(-5, 5));
        }else{
            transform.Rotate(0, 0, 5 * Time.deltaTime);
        }
    }
    public void returntonormal()
    {
        transform.localRotation = Quaternion.Euler(normal);
    }
    public void open()
    {
        transform.localRotation = Quaternion.Euler(openq);
    }
}
