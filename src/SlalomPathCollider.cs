/*
 * Slalom gate: when an object named "NoseTrigger" enters while recording is off, it plays any
 * attached sound, reports its index to the slalom controller, switches to the pass material and
 * disables itself. While it is the next gate, it pulses red to orange.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class SlalomPathCollider : MonoBehaviour
{
    public Material passMaterial;
    public int index, total;

    Color orange = new Color(1, 0.75f, 0, 1);
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("NoseTrigger") && !PathRecorder.recordActive)
        {
            if (GetComponent<AudioSource>())
                GetComponent<AudioSource>().Play();
            ChallengerController_Slalom.instance.notifyPass(index, total);
            GetComponent<Renderer>().material = passMaterial;
            // Disabling stops Update, so the pulse no longer overwrites the pass material's
            // colour.
            enabled = false;
        }
    }

    void Update()
    {

        if (ChallengerController_Slalom.instance.nextRectIndex == index)
        {
            // Abs(cos(5t)) runs from 0 to 1 and back every π/5 ≈ 0.63 s, giving a steady
            // red-orange pulse.
            GetComponent<Renderer>().material.color = Color.Lerp(Color.red, orange, Mathf.Abs(Mathf.Cos(Time.time * 5)));

        }
    }
}
