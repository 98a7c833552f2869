using UnityEngine;
using Zenject;
using UnityEngine.AI;
/// <summary>
/// Makes a noise when something enters this trigger. A walking player also sends the stepmother to
/// the point on the navmesh nearest the player. A crouching player or other objects only make the
/// sound, and the stepmother entering makes neither.
/// </summary>
public class SignalForStepma : MonoBehaviour
{
    [Inject] StepmotherController stepMotherCon;
    [Inject] PlayerController playerCon;
    public Animator anim;
    public AudioSource trigger;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    public void MakeSound()
    {
        trigger.enabled = false;
        trigger.enabled = true;
        anim.SetTrigger("Trigger");
    }
 public void ConfirmStepmother()
 {
    NavMeshHit hit;
    // Looks for the nearest navmesh point within 3.5 units of the player, so the stepmother is
    // sent to a spot on the navmesh.
    NavMesh.SamplePosition(playerCon.transform.position, out hit, 3.5f, NavMesh.AllAreas);
    stepMotherCon.HearSomeThingAt(hit.position);
 }
    public void OnTriggerEnter(Collider other)
    {
        GameObject obj = other.gameObject;
        PlayerController player = obj.GetComponent<PlayerController>();
        StepmotherController stepmother = obj.GetComponent<StepmotherController>();

        // A player who is walking both makes the noise and alerts the stepmother, then returns so
        // the sound does not play twice.
        if (player != null && player.WalkingMode == Misc.PlayerWalkingMode.Walk)
        {
            MakeSound();
            ConfirmStepmother();
            return;
        }

        // Any other collider without a StepmotherController, a crouching player included, only
        // plays the sound.
        if (stepmother == null)
        {
            MakeSound();
        }
    }
}
