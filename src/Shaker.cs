/*
 * Jitters the object at random around the position it had at Start while a countdown set by Shake
 * runs, then puts it back; a new Shake replaces any time still left.
 */
using UnityEngine;

public class Shaker : MonoBehaviour {

    public float amount = 0.1f;  // 흔들리는 크기 
    float shakeTime;
    Vector3 originPos;

    void Start()
    {
        originPos = transform.position;
    }

    void Update()
    {
        if (shakeTime > 0)
        {
            transform.position = new Vector3(originPos.x + Random.Range(-amount, amount), originPos.y + Random.Range(-amount, amount), originPos.z);
            shakeTime -= Time.deltaTime;
        }
        else
        {
            transform.position = originPos;
        }
    }

    public void Shake(float time)
    {
        shakeTime = time;
    }
}
