/*
 * Adds whole percents to a shared fever value capped at 1 (0.9 plus 20 gives 1), and shows it on
 * the gauge.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

    public static float curFever;  // 피버 게이지 0 ~ 1 

    public Image feverGauge;

    public void fillFever(int amount)  // amount % 만큼 채운다 
    {
        curFever = Mathf.Min(curFever + amount / 100f, 1);
        feverGauge.fillAmount = curFever;
    }
}
