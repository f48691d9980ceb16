/*
 * Marks its tip as seen each time it is shown, and hides itself after visualTime seconds.
 */
using System.Collections;
using UnityEngine;

public class InstanceTipItem : MonoBehaviour
{
    public float visualTime = 10f;
    public InstanceTipManager.TipType tiptype;

    private InstanceTipManager itManager;

    private bool isVisual = false;
    private bool isStarted = false;

    private GameObject ownGameObject;

    void Start()
    {
        itManager = SA.Common.Pattern.Singleton<InstanceTipManager>.Instance;

        isStarted = true;

        ownGameObject = this.gameObject;

        // The first OnEnable runs before Start, while isStarted is still false, so it is repeated
        // here once the manager is cached.
        OnEnable();
    }

    void OnEnable()
    {
        if (isStarted)
        {
            itManager.SaveTip((int)tiptype);

            // Started by name so that OnDisable can stop it by the same name.
            StartCoroutine("Hid");
        }
    }

    void OnDisable()
    {
        if (isStarted)
        {
            ownGameObject.SetActive(false);

            StopCoroutine("Hid");
        }
    }

    IEnumerator Hid()
    {
        yield return new WaitForSeconds(visualTime);

        ownGameObject.SetActive(false);
    }
}
