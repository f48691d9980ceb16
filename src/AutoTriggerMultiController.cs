/*
 * Clicks multiController on its own, forever, at random intervals.
 */
using System.Collections;
using UnityEngine;

public class AutoTriggerMultiController : MonoBehaviour
{
    public MultiController multiController;

    public float triggerMinTime = 3f;
    public float triggerMaxTime = 10f;

    void Start()
    {
        StartCoroutine(CheckTime());
    }

    IEnumerator CheckTime()
    {
        while (true)
        {
            // A new wait is drawn each time, between triggerMinTime and triggerMaxTime seconds (3
            // to 10 by default).
            float coolTime = Random.Range(triggerMinTime, triggerMaxTime);

            yield return new WaitForSeconds(coolTime);

            multiController.OnClick();
        }
    }
}
