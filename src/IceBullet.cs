using UnityEngine;

public class IceBullet : MonoBehaviour {

    float speed = 0.3f;

    // Update is called once per frame
    void Update () {

        transform.Translate(0, -speed, 0);
        if (transform.position.y <= -3.5f)  // 총까지 떨어지면 그 열의 총을 얼린다 
        {
            EmitFire1.IsFreeze[Mathf.RoundToInt(transform.position.x + 2)] = 4;
            Destroy(gameObject);
        }
    }
}
