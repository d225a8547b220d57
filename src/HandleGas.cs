/*
 * Toggles a poison gas child on and off on a repeating timer, starting hidden, and plays GasSound
 * each time it turns on.
 */
using UnityEngine;
using System.Collections;

public class HandleGas : MonoBehaviour
{
    public bool WaitTime;
    public int OpenTime = 5;

    private Transform tr;
    private Transform gas;
    private Vector3 gasPos;

    public AudioClip GasSound;

    private float timer = 1.0f;
    void Start()
    {

        tr = transform;

        gas = tr.FindChild("E_DiGongpendu");
        gasPos = gas.localPosition;

        gas.gameObject.SetActive(false);
    }
    void Update()
    {
        // The exact float comparison holds only when the timer was just reset to 1.0f. One toggle
        // starts per cycle of about OpenTime−1 seconds, so 5 gives roughly every 4 s.
        if (timer == 1.0f)
        {
            StartCoroutine(OpenOrCloseGas());
        }
        if (timer < OpenTime)
        {
            timer = timer + Time.deltaTime;
        }
        else
        {
            timer = 1.0f;
        }
    }

    IEnumerator OpenOrCloseGas()
    {
        if (WaitTime)
        {
            // With WaitTime set, each toggle lands about one cycle after its start, shifting the
            // pattern by a full period.
            yield return new WaitForSeconds(OpenTime - 1);
        }
        yield return null;

        if (gas.gameObject.activeSelf)
        {
            gas.gameObject.SetActive(false);
        }
        else
        {
            if (GasSound != null)
            {
                audio.PlayOneShot(GasSound);
            }
            gas.gameObject.SetActive(true);
        }

    }

}
