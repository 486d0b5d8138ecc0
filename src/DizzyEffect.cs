using UnityEngine;

public class DizzyEffect : MonoBehaviour {

    // Use this for initialization
    void Start () {

        int col = Mathf.RoundToInt(transform.position.x + 2);
        EmitFire1.IsReverse[Mathf.Min(col, 3)] = 3;  // 그 열의 총 한 쌍을 3번 바꾼다 
        Destroy(gameObject);
    }
}
